/*
 * Runs the in-match HUD as a singleton. Open builds a battle log, subscribes to profile events,
 * creates the cHudView and loads the timers. GameStart later starts a coroutine that wakes every
 * half second to count down the match and turn clocks. When a turn runs out, the turn swaps. When
 * the match clock falls to the blitz threshold, the game switches to blitz mode, and at zero it
 * calls TimeOver. Scores are kept here and mirrored into the view and the battle log. Most other
 * methods forward to hudViewInstance, so Open must run first, and Close unsubscribes and tears the
 * view down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class cHud : Singleton<cHud>
{
	public int kMaxSlowTimerPowerupTime = 5;
	/// <summary>
	/// Length of one turn in seconds. Open resets it to 20, and the non-tutorial timer raises it to
	/// blitzTurnTime when blitz starts, so the progress bar then measures against 40.
	/// </summary>
	public float turnTime = 20f; //20f
	/// <summary>
	/// Player's remaining match seconds. SetPlayerTimes loads it from the room or the tutorial,
	/// each active tick removes 0.5, and SyncGlobalTime overwrites it.
	/// </summary>
	public float gameTime;
	public const float tutorialTurnTime  = 15f;
	public const float blitzTurnTime  = 40f;
	public const float TutorialBlitzTurnTime  = 30f;
	/// <summary>
	/// Both the tick wait and the amount taken off each clock per tick, so the clocks follow real
	/// time in half-second steps.
	/// </summary>
	private float kCoroutineTimeInterval = 0.5f; 
	/// <summary>
	/// Reset to 1 when the timer is set up or started, and incremented on every turn swap and on
	/// the switch to blitz.
	/// </summary>
	private int currentTurn = 1;
	public float turnTimeLeft;

	/// <summary>
	/// Set only through SyncOpponentGameTime. Both timer loops run only while it is zero or more,
	/// so a negative sync ends the loop.
	/// </summary>
	public float opponentGameTime;
	public float opponentMoveTime;

	/// <summary>
	/// Handle kept so StopTimer can stop the running countdown coroutine.
	/// </summary>
	public Coroutine timerCoroutine;
	public Coroutine reviewTimerCoroutine;
	/// <summary>
	/// Gates each tick's work and blocks StartGameTimer from starting a second countdown while one
	/// is on.
	/// </summary>
	bool isTimerOn = false; 
	private bool isGameMusicOn = false;
	public cHudView hudViewInstance; 
	/// <summary>
	/// Counted down once per second by StartReviewTimeCountDown.
	/// </summary>
	public int reviewTimeLeft;
	public bool isReviewTime = true;
	public bool isInternetDialogActive = false;
	cTutorial tutorialInstance;
	private int playerPoints = 0;
	private int opponentsPoints = 0;
	public cFiendGestures fiendGesturesInstance;
	/// <summary>
	/// Created fresh on each Open and kept current by AddPlayerPoints and AddOpponentPoints.
	/// </summary>
	public mBattleLog currentBattleLog;
	public bool isForceGameClose = false;

	cPlayer playerInstance;

	/// <summary>
	/// Order matters here: the battle log and the view must exist before InitTimer,
	/// SetResignButtonActive and the step-5 AddPlayerPoints call, which all write to them.
	/// </summary>
	public void Open()
	{
		playerInstance = Singleton<cPlayer>.Instance;
		currentBattleLog = new mBattleLog ();

		currentBattleLog.Result = BattleLogResult.FORFEIT;

		// Example: an AI profile index of 3 yields the identifier "offline_picture_index_3".
		if (Singleton<cGame> .Instance.isOfflineMode) {
			//no pic found in offline mode so use the index to get a profile pic locally
			currentBattleLog.OpponentPictureUrl = "offline_picture_index_"+playerInstance.aiProfileIndex;
		} else if (!string.IsNullOrEmpty (playerInstance.opponent.PictureURL)) {
			currentBattleLog.OpponentPictureUrl = playerInstance.opponent.PictureURL;
		}

		if (!string.IsNullOrEmpty (playerInstance.player.PictureURL)) {
			currentBattleLog.PlayerPictureUrl = playerInstance.player.PictureURL;
		}

		fiendGesturesInstance = null;

		// Close removes these same handlers, so each Open is meant to be paired with a Close.
		Singleton<cFacebook>.Instance.playerFBDataReceived.AddListener(PlayerFBDataRecieved);
		Singleton<cFacebook>.Instance.opponentProfilePictureDownloaded.AddListener(OpponentProfilePictureDownloaded);

		tutorialInstance = cTutorial.Instance;

		isTimerOn = false;
		turnTime = 20f; //20f
		turnTimeLeft = turnTime;

		if (tutorialInstance.isTutorialMode) {
			turnTimeLeft = tutorialTurnTime; 
		}

		// Created before InitTimer, because InitTimer's SetTurnTime writes the turn time into this
		// view.
		hudViewInstance = new cHudView();
		hudViewInstance.Open();

		//Add Battle logs if the game isn't in the tutorial first steps
		if (!tutorialInstance.isTutorialMode || (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps > 4))
			SaveNewBattleLog();
		
		// Loads the match time and shows the full turn time. After the first tutorial step, it
		// also starts the initialising counter.
		InitTimer ();

		// Each match starts turn-based. The timers switch to blitz only from this mode.
		Singleton<cGame>.Instance.CurrentGameMode = GameMode.TurnBase;

		// Stays disabled until GameStartCoroutine enables it after the start delay.
		SetResignButtonActive (false);

		if (tutorialInstance.isTutorialMode && (tutorialInstance.tutorialSteps == 1 || tutorialInstance.tutorialSteps == 2 || tutorialInstance.tutorialSteps == 3))
		{
			hudViewInstance.SetTutorialHud();
		}
			
		// Tutorial step 5 opens with 100 points already scored, shown in the view and stored in
		// the battle log.
		if(tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 5)
			AddPlayerPoints(100);

		isForceGameClose = false;

		}

	/// <summary>
	/// Copies each board tile's letter into the log in board order, then registers the log with
	/// cBattleLogs. Open calls it only outside the tutorial or after tutorial step 4.
	/// </summary>
	private void SaveNewBattleLog(){
		var boardLetters = Singleton<cWordsBoard>.Instance.wordsTiles;
		for (int i = 0; i < boardLetters.Length; i++) {
			currentBattleLog.BoardLetters.Add (boardLetters[i].Letter);
		}

		Singleton<cBattleLogs> .Instance.AddBattleLog (currentBattleLog);

	}

	public void HideMainGameHud(){
		hudViewInstance.gameHudRefs.gameObject.SetActive (false);
	}

	public void ShowMainGameHud(){
		hudViewInstance.gameHudRefs.gameObject.SetActive (true);
	}

	public void PlayerFBDataRecieved()
	{
		hudViewInstance.LoadPlayerData();
	}

	public void OpponentProfilePictureDownloaded()
	{
		hudViewInstance.LoadOpponentProfilePicture();
	}

	/// <summary>
	/// Turn time starts at 20 seconds, or 15 in the tutorial. The initialising counter is skipped
	/// only for tutorial steps below 2.
	/// </summary>
	void InitTimer()
	{
		SetPlayerTimes();

		//Player 
		SetPlayerGameTime((int)gameTime);

		currentTurn = 1;
		CheckRound();
		turnTimeLeft = turnTime;

		if(tutorialInstance.isTutorialMode)
		{
			turnTimeLeft = tutorialTurnTime;
			SetTurnTime((int)tutorialTurnTime);
		}
		else
		{	
			SetTurnTime((int)turnTime);
		}
	

		if (Singleton<cTutorial>.Instance.isTutorialMode && Singleton<cTutorial>.Instance.tutorialSteps< 2) {
		} else {
			// Must be set before the coroutine starts, because its loop exits at once when the
			// flag is false.
			isInitialising = true;
			StartCoroutine (SetInitialisingMatchCounter ());
		}
	}

	public void Initialize()
	{	
	}

	/// <summary>
	/// Nulls the handle after stopping, so repeated calls do nothing.
	/// </summary>
	public void StopReviewTimer()
	{
		if(reviewTimerCoroutine != null)
		{
			StopCoroutine(reviewTimerCoroutine);
			reviewTimerCoroutine = null;
		}
	}


	public void GameStart( float startDelay )
	{
		StartCoroutine( GameStartCoroutine( startDelay ) );
	}
	/// <summary>
	/// Shows the opening text, waits startDelay seconds, then starts the countdown and enables
	/// resigning. The timer therefore begins only after the delay.
	/// </summary>
	System.Collections.IEnumerator GameStartCoroutine(float startDelay)
	{
		hudViewInstance.AddBlurText("Let's Rock It!!", 1f, false, false);

		yield return new WaitForSeconds (startDelay);

		StartGameTimer();
		SetResignButtonActive (true);
	}

	public void SetResignButtonActive(bool enable)
	{
		if (hudViewInstance != null)
			hudViewInstance.SetResignButtonActive (enable);
	}

	/// <summary>
	/// With destroyView false, scores, gestures and the view are kept, but the review timer still
	/// stops and the listeners are still removed. Clearing tutorialInstance means StartGameTimer,
	/// ChangeTurn and ResignGame need a fresh Open before use.
	/// </summary>
	public void Close( bool destroyView = true )
	{
		if( destroyView )
		{
			playerPoints =0;
			opponentsPoints = 0;

			if(fiendGesturesInstance != null)
				fiendGesturesInstance.Close ();
		}

		//Stop review count if running
		StopReviewTimer();
		Singleton<cFacebook>.Instance.playerFBDataReceived.RemoveListener(PlayerFBDataRecieved);
		Singleton<cFacebook>.Instance.opponentProfilePictureDownloaded.RemoveListener(OpponentProfilePictureDownloaded);


		if (destroyView) {
			hudViewInstance.Close();
		}

		tutorialInstance = null;
	}


	/// <summary>
	/// Does nothing while isTimerOn is true. At tutorial steps 2 and 3 it only sets the tutorial
	/// HUD and starts no coroutine, though the flag is still set. Fiend gestures are opened here,
	/// and turn swaps and timer ticks later rely on them.
	/// </summary>
	public void StartGameTimer()
	{
		if(!isTimerOn)
		{
			isTimerOn = true;
			currentTurn = 1;
			// Clearing this ends the SetInitialisingMatchCounter loop the next time it wakes.
			isInitialising = false;
			hudViewInstance.DisableInitialisingTxt ();
			if(tutorialInstance.isTutorialMode && (tutorialInstance.tutorialSteps == 2 || tutorialInstance.tutorialSteps == 3))
			{
				hudViewInstance.SetTutorialHud();
			}
			else
			if (tutorialInstance.isTutorialMode)
			{
				timerCoroutine = StartCoroutine(StartSuperBlitzModeTimerForTutorial());
				//Set turn player name
				hudViewInstance.SetTurn (Singleton<cWordsBoard>.Instance.IsPlayerTurn);

			}
			else
			{
				timerCoroutine = StartCoroutine(StartSuperBlitzModeTimer());
				//Set turn player name
				hudViewInstance.SetTurn (Singleton<cWordsBoard>.Instance.IsPlayerTurn);
			}
			PlayVibrationAndSound ();

			fiendGesturesInstance = Singleton<cFiendGestures>.Instance;
			fiendGesturesInstance.Open(hudViewInstance.GetPlayerFiendsRef(), hudViewInstance.GetOpponentFiendsRef());
			fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.TURN_CHANGE, Singleton<cWordsBoard>.Instance.IsPlayerTurn);

		}
	}

	/// <summary>
	/// Only flips the flag. The coroutine keeps waking every half second but skips its ticks until
	/// ResumeGameTimer sets the flag again.
	/// </summary>
	public void PauseGameTimer()
	{
		isTimerOn = false;
	}
	public void ResumeGameTimer()
	{
		isTimerOn = true;
	}

	public bool IsGameTimerOn()
	{
		return isTimerOn;
	}

	/// <summary>
	/// Clears both the handle and the flag, so StartGameTimer can later start a new countdown.
	/// </summary>
	public void StopTimer()
	{
		if( isTimerOn || timerCoroutine != null )
		{
			if(timerCoroutine != null)
				StopCoroutine(timerCoroutine);
			
			timerCoroutine = null;
			isTimerOn = false;
		}
	}

	public void SyncOpponentGameTime(int timeLeft)
	{
		opponentGameTime = timeLeft;
	}

	/// <summary>
	/// Replaces the local match clock with a synced whole-second value, which the next ticks count
	/// down from.
	/// </summary>
	public void SyncGlobalTime(int timeleft)
	{
		gameTime = timeleft;
		SetPlayerGameTime (timeleft);
	}

	public void SyncTurnTime(int timeleft)
	{
		turnTimeLeft = timeleft;
		SetTurnTime (timeleft);
	}

	public void ResetGameTimers()
	{
		SetPlayerTimes();
	}

	/// <summary>
	/// Uses tutorialGamePlayTime in the tutorial, and otherwise the BaseTime of the selected room.
	/// Needs tutorialInstance set, so it only works between Open and Close.
	/// </summary>
	void SetPlayerTimes()
	{
		mRoom currentRoom = cRoomSelection.Instance.GetSelectedRoom();
		if(tutorialInstance.isTutorialMode)
		{
			gameTime = tutorialInstance.tutorialGamePlayTime;
		}
		else
		{
			gameTime = currentRoom.BaseTime;
		}
	}

	void SetPlayerGameTime(int timeLeft)
	{
	}

	void SetPlayerGameRound(string roundText)
	{
		hudViewInstance.SetPlayerGameRound(roundText);
	}

	bool isInitialising = false;

	/// <summary>
	/// Updates the view every 0.25 seconds while initialising. The flag and view are checked again
	/// after the wait, because StartGameTimer or Close may have run during it.
	/// </summary>
	IEnumerator SetInitialisingMatchCounter(){
		while (isInitialising) {
			yield return new WaitForSeconds (0.25f);
			if( isInitialising && hudViewInstance != null )
				hudViewInstance.SetInitialisingMatchCounter ();
		}
	}

	void SetTurnTime(int timeLeft)
	{
		hudViewInstance.SetTurnTime (timeLeft.ToString ());

	}

	void SetTurnProgress( float timeLeft, float totalTurnTime ){
		hudViewInstance.SetTurnProgress( timeLeft, totalTurnTime );
	}

	/// <summary>
	/// Flips whose turn it is, then resets the turn clock to turnTime (15 in the tutorial). It then
	/// plays the turn-change animation, updates the view, and gives feedback if it is now the
	/// player's turn.
	/// </summary>
	void ChangeTurn()
	{
		//Change Turn----------------------
		Singleton<cWordsBoard>.Instance.IsPlayerTurn = !Singleton<cWordsBoard>.Instance.IsPlayerTurn;
		turnTimeLeft = turnTime;
		if(tutorialInstance.isTutorialMode)
		{

			turnTimeLeft = tutorialTurnTime;
		}
		currentTurn++;
		CheckRound();
		fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.TURN_CHANGE, Singleton<cWordsBoard>.Instance.IsPlayerTurn);
		//---------------------------------

		//Set Change Turn 
		hudViewInstance.SetTurn (Singleton<cWordsBoard>.Instance.IsPlayerTurn);

		//Play Your Turn SFX
		PlayVibrationAndSound ();
	}

	/// <summary>
	/// Vibration and the your-turn sound happen only when the turn is the player's.
	/// </summary>
	void PlayVibrationAndSound()
	{
		//Play Your Turn SFX
		if (Singleton<cWordsBoard>.Instance.IsPlayerTurn)
		{
			Singleton<cVibarator>.Instance.Vibration ();
			Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.YourTurnSfx);
		}
	}


	/// <summary>
	/// Gives the player the turn and sets a 40-second blitz turn (30 in the tutorial). The mode
	/// becomes BlitzMode, so the timer stops swapping turns from then on.
	/// </summary>
	void ChangeGameMode()
	{
		//Change Turn----------------------
		Singleton<cWordsBoard>.Instance.IsPlayerTurn = true;
		turnTimeLeft = blitzTurnTime;
		if(tutorialInstance.isTutorialMode)
			turnTimeLeft = TutorialBlitzTurnTime;
		
		currentTurn++;

		Singleton<cGame>.Instance.CurrentGameMode = GameMode.BlitzMode;
		CheckRound();
		fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.BLITZ_MODE, Singleton<cWordsBoard>.Instance.IsPlayerTurn);
		//---------------------------------

		//Set Change Turn 
		hudViewInstance.ChangeGameMode();

		//Play Your Turn SFX
		PlayVibrationAndSound ();
	}

	/// <summary>
	/// Each active tick checks in this order: game over, then entry into blitz, then turn expiry.
	/// It then takes 0.5 off both clocks. Example: with a BaseTime of 120, blitz begins once
	/// gameTime reaches 40, after 160 ticks or 80 seconds; before that, a 20-second turn swaps
	/// after 40 ticks.
	/// </summary>
	IEnumerator StartSuperBlitzModeTimer()
	{
		while (gameTime >= 0 && opponentGameTime >= 0)
		{
			yield return new WaitForSeconds (kCoroutineTimeInterval);
			if (isTimerOn)
			{
				//Change Turn
				if (gameTime <= 0.1)
				{
					// Stops the countdown before reporting time over.
					StopTimer(); 
					Singleton<cGame>.Instance.TimeOver(); //Check game over 
				}
				else if( gameTime <= blitzTurnTime && Singleton<cGame>.Instance.CurrentGameMode == GameMode.TurnBase) //Check blitz mode
				{
					// Makes the progress bar measure the blitz turn against 40 instead of 20.
					turnTime = blitzTurnTime; 
					ChangeGameMode();
				}
				else if (turnTimeLeft <= 0.1 && Singleton<cGame>.Instance.CurrentGameMode != GameMode.BlitzMode)
				{
					// Turn swaps happen only outside blitz mode, once the turn clock reaches 0.1
					// or less.
					ChangeTurn();
				}

				// The match clock runs in every mode. The turn clock runs only in TurnBase or
				// BlitzMode, so other modes freeze it.
				gameTime -= kCoroutineTimeInterval;
				//Run timer in turn[Base and blitz mode]. Pause in powerup[slow and punch mode]
				if (Singleton<cGame>.Instance.CurrentGameMode == GameMode.TurnBase || Singleton<cGame>.Instance.CurrentGameMode == GameMode.BlitzMode) 
				{
					turnTimeLeft -= kCoroutineTimeInterval;
					SetTurnTime( (int) turnTimeLeft );
					SetTurnProgress( turnTimeLeft, turnTime);
				}
				// Whole seconds by truncation. For example, 9.5 becomes 9.
				var timeleft = (int)gameTime;
				// Because the clocks fall in 0.5 steps from whole or half values, exactly one tick
				// lands in (3, 3.5]. The warning sound therefore plays once, at 3.5.
				if ((turnTimeLeft <= 3.5 && turnTimeLeft > 3) || (gameTime <= 3.5 && gameTime > 3))
				{
					Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.TurnEndSfx);
				}
				SetPlayerGameTime(timeleft);
				

				//Turn Player HUD
				if (timeleft <= 10)
				{
					// Repeats every tick once ten or fewer whole seconds remain.
					hudViewInstance.ShowTimeIndicatorInBlitzMode( timeleft );
				}

				fiendGesturesInstance.UpdateFiendsAnimation(playerPoints, opponentsPoints);
			}
		}
	}

	/// <summary>
	/// Matches the main timer except for three things. Blitz starts at 30 seconds, turnTime is not
	/// overwritten, and the progress bar always uses tutorialTurnTime as its total.
	/// </summary>
	IEnumerator StartSuperBlitzModeTimerForTutorial()
	{
		while (gameTime >= 0 && opponentGameTime >= 0)
		{
			yield return new WaitForSeconds (kCoroutineTimeInterval);
			if (isTimerOn)
			{
				//Change Turn
				if (gameTime <= 0.1)
				{
					StopTimer(); 
					Singleton<cGame>.Instance.TimeOver(); //Check game over 
				}
				else if( gameTime <= TutorialBlitzTurnTime && Singleton<cGame>.Instance.CurrentGameMode == GameMode.TurnBase) //Check blitz mode
				{
					ChangeGameMode();
				}
				else if (turnTimeLeft <= 0.1 && Singleton<cGame>.Instance.CurrentGameMode != GameMode.BlitzMode)
				{
					ChangeTurn();
				}
				gameTime -= kCoroutineTimeInterval;
				//Run timer in turn[Base and blitz mode]. Pause in powerup[slow and punch mode]
				if (Singleton<cGame>.Instance.CurrentGameMode == GameMode.TurnBase || Singleton<cGame>.Instance.CurrentGameMode == GameMode.BlitzMode) 
				{
					turnTimeLeft -= kCoroutineTimeInterval;
					SetTurnTime( (int) turnTimeLeft );
					SetTurnProgress(turnTimeLeft, tutorialTurnTime);
				}
				var timeleft = (int)gameTime;
				if ((turnTimeLeft <= 3.5 && turnTimeLeft > 3) || (gameTime <= 3.5 && gameTime > 3))
				{
					Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.TurnEndSfx);
				}
				SetPlayerGameTime(timeleft);
				//Turn Player HUD
				if (timeleft <= 10)
				{
					hudViewInstance.ShowTimeIndicatorInBlitzMode( timeleft );
				}

				fiendGesturesInstance.UpdateFiendsAnimation(playerPoints, opponentsPoints);
			}
		}
	}

	/// <summary>
	/// Resigning is ignored in the tutorial.
	/// </summary>
	public void ResignGame()
	{
		if(tutorialInstance.isTutorialMode)
			return;
		ShowResignDialog();
	}

	/// <summary>
	/// The dialog appears only in GamePlay or PreGamePlay. Yes leads to YesBtnPressed, and No to
	/// NoBtnPressed, which does nothing.
	/// </summary>
	void ShowResignDialog()
	{
		if(Singleton<cGame>.Instance.gameState == GameState.GamePlay || 
			Singleton<cGame>.Instance.gameState == GameState.PreGamePlay)
		{
			cCommonDialog.Instance.ShowConfirmationDialog("Resign?", "Are You Sure?", YesBtnPressed, NoBtnPressed, 280f, 0);
		}
	}

	/// <summary>
	/// Sends the AI-match resign analytics once, since the flag is cleared afterward. It then
	/// records the match as lost by disconnection and ends the game, and only after EndGame marks
	/// the close as forced.
	/// </summary>
	public void YesBtnPressed()
	{
		if (Singleton<cPlayer>.Instance.AIMatch) {
			Singleton<cAnalyticsHelper>.Instance.SendBattleAll (Singleton<cPlayer>.Instance.AIMatch, "Resign");
			Singleton<cPlayer>.Instance.AIMatch = false;
		}

		cGame game = Singleton<cGame>.Instance;
		hudViewInstance.HideTurnTimer ();
		game.gameState = GameState.GameOver;
		game.matchResult = MatchResult.PlayerLost;
		game.matchResultType = MatchResultType.Disconnected;
		game.EndGame ();
		isForceGameClose = true;
	}





	public void NoBtnPressed()
	{

	}

	/// <summary>
	/// Formats seconds as minutes and seconds with two-digit padding. For example, 125 becomes
	/// "02:05", 600 becomes "10:00", and 6000 becomes "100:00".
	/// </summary>
	public string ConvertTime(int timeLeft)
	{
		int remainingMinutes = timeLeft / 60;
		int remainingSeconds = timeLeft % 60;
		string convertedTime = remainingMinutes.ToString();
		if (remainingMinutes < 10)
		{
			convertedTime = "0" + convertedTime;
		}
		if (remainingSeconds < 10)
		{
			convertedTime = convertedTime + ":0" + remainingSeconds;
		}
		else
		{
			convertedTime = convertedTime + ":" + remainingSeconds;
		}
		return convertedTime;
	}

	/// <summary>
	/// Fraction of the turn left. For example, 10 of 20 gives 0.5, while a maxTurnTime of zero
	/// gives infinity or NaN under float division.
	/// </summary>
	float FillAmount(float turnTimeLeft, float maxTurnTime)
	{
		return turnTimeLeft/maxTurnTime;
	}



	public int GetPlayerPoints()
	{
		return playerPoints;
	}

	public int GetOpponentPoints()
	{
		return opponentsPoints;
	}

	/// <summary>
	/// Adds to the running total and pushes the new total to both the view and the battle log. A
	/// negative value lowers the score.
	/// </summary>
	public void AddPlayerPoints(int points)
	{
		playerPoints += points;
		hudViewInstance.SetPlayerPoints(playerPoints);

		currentBattleLog.PlayerScore = playerPoints;
	}

	public void AddOpponentPoints(int points)
	{
		opponentsPoints += points;
		hudViewInstance.SetOpponentPoints(opponentsPoints);

		currentBattleLog.OpponentScore = opponentsPoints;
	}

	public float GetPlayerGameTime()
	{
		return gameTime;
	}

	public float GetOpponentGameTime()
	{
		return opponentGameTime;
	}

	public void ShowReconnectingDialog(bool opponent = false)
	{
		hudViewInstance.ShowReconnectingDialog(opponent);
	}

	public void HideReconnectingDialog()
	{
		hudViewInstance.HideReconnectingDialog();
	}

	public void PlayInitialAnimation()
	{
		if (tutorialInstance.isTutorialMode) {
			hudViewInstance.PlayInitialAnimation ();
		} else {
			hudViewInstance.PlayInitialAnimation ();
		}
	}

	public void AnimationsCompleted()
	{
		Singleton<cGame>.Instance.PlayerGameLoaded ();
	}

	public void AddFloatingText(string floatingText, bool destroyAfterComplete = true)
	{
		hudViewInstance.AddFloatingText(floatingText, destroyAfterComplete);
	}

	public void AddFloatingPoints(string floatingText, Vector3 position)
	{
		hudViewInstance.AddFloatingPoints(floatingText, position);
	}
	public void AddBlurText(string blurText, float waitForSec = 1f,  bool darkBG = false)
	{
		hudViewInstance.AddBlurText(blurText, waitForSec, darkBG, false);
	}

	public void HideTurnTimer()
	{
		hudViewInstance.HideTurnTimer ();
	}

	public void RemoveBlurText()
	{
		hudViewInstance.RemoveBlurText();
	}

	/// <summary>
	/// Takes one off each second and shows the start text when the count hits 0. The loop runs one
	/// more second to -1 before ending, so a start value of 3 shows the text after 3 seconds and
	/// ends after 4.
	/// </summary>
	public IEnumerator StartReviewTimeCountDown()
	{
		while(reviewTimeLeft > -1)
		{
			yield return new WaitForSeconds(1f);
			reviewTimeLeft--;
			if(reviewTimeLeft == 0)
			{
				hudViewInstance.AddBlurText("GAME START!", 1f ,false , false);
			}
		}
	}

	public void ShowChatMessages()
	{
		hudViewInstance.ShowChatMessages();
	}

	public void HideChatMessages()
	{
		hudViewInstance.HideChatMessages();
	}

	/// <summary>
	/// Closes the chat list, shows the message locally, then sends it through cGame.
	/// </summary>
	public void ShowPlayerChatMessage(string chatMessage)
	{
		HideChatMessages();
		hudViewInstance.ShowPlayerChatMessage(chatMessage);
		Singleton<cGame>.Instance.SendPlayerChatMessage(chatMessage);
	}

	/// <summary>
	/// IgnoreChat hides only the opponent's messages. The player's own messages are still shown and
	/// sent.
	/// </summary>
	public void ShowOpponentChatMessage(string chatMessage)
	{
		if( !Singleton<cMasterPrefs>.Instance.IgnoreChat )
			hudViewInstance.ShowOpponentChatMessage(chatMessage);
	}

	public void ShowEmoticonPopup()
	{
		hudViewInstance.ShowEmoticonPopup();
	}

	public void HideEmoticonPopup()
	{
		hudViewInstance.HideEmoticonPopup();
	}

	public void ShowPlayerEmoticon(int emoticonId)
	{
		HideEmoticonPopup();
		hudViewInstance.ShowPlayerEmoticon(emoticonId);
		Singleton<cGame>.Instance.SendPlayerEmoticon(emoticonId);
	}

	public void ShowOpponentEmoticon(int emoticonId)
	{
		if( !Singleton<cMasterPrefs>.Instance.IgnoreChat )
			hudViewInstance.ShowOpponentEmoticon(emoticonId);
	}

	public void AnimateReviewTimeObject()
	{
		if(hudViewInstance != null)
			hudViewInstance.AnimateReviewTimeObject();
	}

	public void AnimatePlayerTimer()
	{
		hudViewInstance.AnimatePlayerTimer();
	}

	public void AnimateOpponentTimer()
	{
		hudViewInstance.AnimateOpponentTimer();
	}

	/// <summary>
	/// Reports false when no view exists.
	/// </summary>
	public bool IsEmoticonPopupOpen()
	{
		if(hudViewInstance != null)
			return hudViewInstance.emoticonPopupEnabled;
		return false;
	}

	public void HideEmoticon()
	{
		// The 0.1-second delay in WaitAndHideEmoticon means the popup closes one wait later, not
		// immediately.
		StartCoroutine( WaitAndHideEmoticon() );
	}

	public IEnumerator WaitAndHideEmoticon()
	{
		yield return new WaitForSeconds( 0.1f );
		HideEmoticonPopup();
	}

	public void CheckRound()
	{
	}

	public void RotateBoard()
	{
		Singleton<cWordsBoard>.Instance.SpinBoard ();
	}

	public void EnableShuffle(bool enable)
	{
		if (hudViewInstance != null)
			hudViewInstance.EnableShuffle (enable);
	}

	public void HideHeader(){
		hudViewInstance.HideGamePlayHeader ();
	}

	public void HideBottom(){

		hudViewInstance.HideGamePlayBottom ();
	}

	public void SetBlockerActive(bool _enable)
	{
		hudViewInstance.SetBlockerActive (_enable);
	}


	/// <summary>
	/// The flag is kept in step with the dialog's visibility.
	/// </summary>
	public void HideInternetDialog()
	{
		hudViewInstance.HideInternetDialog();
		isInternetDialogActive = false;
	}

	public void ShowNoInternetDialog()
	{
		isInternetDialogActive = true;
		hudViewInstance.ShowNoInternetDialog();
	}

	/// <summary>
	/// Does nothing when no view exists.
	/// </summary>
	public void ShowRematchMessage( string text, bool isPlayer){
		if (hudViewInstance != null) {
			hudViewInstance.ShowRematchMessage (text, isPlayer);
		}
	}

}
