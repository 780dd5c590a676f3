/*
 * Runs the matchmaking screen. Open resets per-session state, builds the view, starts fiend
 * gestures, joins a room unless a rematch is underway, and starts a coroutine. That coroutine
 * waits for a found match, a minimum time and the intro animation, then plays the exit animations.
 * MatchFound and AnimationCompleted set the coroutine's flags from outside. Close undoes Open,
 * ExitAnimationCompleted hands over to pre-game play, and CloseMatchMaking backs out to room
 * selection.
 */
using UnityEngine;
using System.Collections;

public class cMatchMaking : Singleton<cMatchMaking> {

	private cMatchMakingView matchMakingView;
	private bool isMatchFound;
	private bool isAnimationCompleted;
	/// <summary>
	/// Minimum whole seconds the coroutine waits, counted in one-second ticks; Open sets it back to
	/// 3.
	/// </summary>
	private int minTime=3;
	private int waitAfterMatchFound=1;
	public int playerScore;
	public int opponentScore;
	public bool activateCloseBtnOnRoomJoined;
	public cFiendGestures fiendGesturesInstance;
    //Tutorial
    private cTutorial tutorialInstance;

	public void Open()
	{
		// The singleton object is reused between matches, so every flag and score is reset here
		// before a new session starts.
		isMatchFound = false;
		minTime = 3;
		waitAfterMatchFound = 1;
		isAnimationCompleted = false;
		playerScore = 0;
		opponentScore = 0;
		activateCloseBtnOnRoomJoined = false;
        // Paired with the RemoveListener in Close; Open and Close must alternate so the handler
        // stays registered once per session.
        Singleton<cFacebook>.Instance.opponentProfilePictureDownloaded.AddListener(OpponentProfilePictureDownloaded);
		Singleton<cGame>.Instance.gameState=GameState.MatchMaking;
        matchMakingView = new cMatchMakingView ();
	    tutorialInstance = Singleton<cTutorial>.Instance;
	    matchMakingView.Open();
		fiendGesturesInstance = Singleton<cFiendGestures>.Instance;
	    // The view must already be open, because the fiend references are taken from it.
	    fiendGesturesInstance.Open(matchMakingView.GetPlayerFiendsRef() , matchMakingView.GetOpponentFiendsRef());

        if (!Singleton<cGame>.Instance.rematchStarted)
		{
            Singleton<cGame>.Instance.CreateOrJoinRoom(Singleton<cRoomSelection>.Instance.selectedRoomId);
		}
        StartCoroutine(MatchMakingCoroutine());
	}

	IEnumerator MatchMakingCoroutine () 
	{
	    int time = 0;
		// Polls once per second. With minTime 3, a match found after 1 s and the animation done at
		// 2 s, the loop still runs until time reaches 3, then waits waitAfterMatchFound more
		// seconds.
		while(!isMatchFound||time<minTime || !isAnimationCompleted) 
		{
	        yield return new WaitForSeconds(1);
		    time++;
		}
	    yield return new WaitForSeconds(waitAfterMatchFound);
	    if (matchMakingView != null)
	    {
	        matchMakingView.PlayExitAnimations();
	    }
        yield break;
	}

	public void AnimationCompleted()
	{
		isAnimationCompleted = true;
	}

	public void MatchFound()
	{
		isMatchFound = true;
		if (matchMakingView != null)
		{
			matchMakingView.MatchFound ();
			// Half the bet prize, truncated by the int cast: a bet prize of 101 gives 50.
			Singleton<cMainHud>.Instance.DeductCoinsAnimation((int)(Singleton<cPlayer>.Instance.GetBetPrize()*0.5f),1f);
		}
	}

	public void Rematch()
	{
		if (matchMakingView != null)
		{
			matchMakingView.PlayExitAnimations();
		}
	}

    public void OpponentProfilePictureDownloaded()
    {
        if (matchMakingView != null)
        {
            matchMakingView.LoadOpponentProfilePictureAndName();
        }
    }

	public void CloseMatchMaking()
	{
		// Backing out is ignored while the tutorial runs.
		if (Singleton<cTutorial>.Instance.isTutorialMode)
		{
			return;
		}
		Singleton<cGame>.Instance.LeaveGame ();
	    Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.CancelMatch);
		Singleton<cWordsBoard>.Instance.Close ();
		Singleton<cViewStack>.Instance.PopTillState (GameState.RoomSelection);
		Close ();
	}

	public void ActivateCloseBtn()
	{
		// The flag is set even when no view exists yet, so it is kept for later use.
		activateCloseBtnOnRoomJoined = true;
		if (matchMakingView != null)
		{
			matchMakingView.ActivateCloseBtn();
		}
	}

	public void DisableCloseBtn()
	{
		if (matchMakingView != null)
		{
			matchMakingView.DisableCloseBtn();
		}
	}

	public void ExitAnimationCompleted()
	{
		Singleton<cMainHud>.Instance.DeavtiveMainHud();
		Singleton<cGame>.Instance.SetGameStateToPreGamePlay ();
		Singleton<cHud>.Instance.ShowMainGameHud();
		// Close stops the coroutine and removes the listener before the view stack swaps its last
		// state for PreGamePlay.
		Close();
		Singleton<cViewStack>.Instance.RemoveLastState ();
		Singleton<cViewStack>.Instance.PushGameState(GameState.PreGamePlay);
		Singleton<cHud>.Instance.Initialize();
		Singleton<cWordsBoard>.Instance.ActivateWordBoard ();
		Singleton<cWordsBoard>.Instance.BoardInitialAnimation ();
	}
	public void SetBlockerActive(bool _enable)
	{
		if (matchMakingView != null)
		{
			matchMakingView.SetBlockerActive (_enable);
		}
	}

	public void Close()
	{
        Singleton<cFacebook>.Instance.opponentProfilePictureDownloaded.RemoveListener(OpponentProfilePictureDownloaded);
		fiendGesturesInstance.Close();
		if(matchMakingView != null)
		{
			matchMakingView.Close();
		}
		// Stopping coroutines here keeps a pending MatchMakingCoroutine from playing exit
		// animations after the screen is gone.
		StopAllCoroutines ();
		matchMakingView = null;
		isMatchFound = false;
		isAnimationCompleted = false;
	}
}
