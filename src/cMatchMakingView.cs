/*
 * Runs the full-screen matchmaking screen. Open builds the view, fills in the player's side and
 * instantiates their fiend with its props, then starts a status-text coroutine and an intro tween
 * that, 0.2s in, starts a coroutine shuffling random opponent details. Both coroutines run on the
 * cMatchMaking instance, since this class has no base type, and both loop until isMatchFound is
 * set. MatchFound sets that flag only after the intro's 3-second flag, which ends both loops; the
 * opponent coroutine then shows the real opponent and plays the match-found sequence, which
 * reports back through AnimationCompleted. Close stops the coroutines and pops and destroys the
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class cMatchMakingView
{
	/// <summary>
	/// Assigned in Open and set to null in Close; coroutines check it for null before touching the
	/// view.
	/// </summary>
	private rMatchMaking matchMakingRefs;

    /// <summary>
    /// Ends the loops in SetMatchMakingStatus and UpdateOpponentInfoCoroutine; set only by
    /// WaitAfterMatchFoundToCompleteAnimation.
    /// </summary>
    private bool isMatchFound = false;

    /// <summary>
    /// Set by the intro sequence's callback at 3s, so a found match is never shown before then.
    /// </summary>
    private bool initialAnimationCompleted = false;

    private GameObject matchMaking;

    private cMatchMaking matchmakingInstance;

    /// <summary>
    /// Loaded from kChessSetsSpritesPath in Open and searched by name in GetPieceSprite.
    /// </summary>
    private Sprite[] fiendsSprites;

    private string kChessSetsSpritesPath = "MatchMaking/ChessSets";

    private int totalCoins = 0;

    private int totalTrophies = 0;

    private int betCoins = 0;

    private int calculatedTrophies = 0;

    private int calculatedTrophiesOnWin = 0;

    private int addXp = 0;

    private cGame gameInstance;

    private cPlayer playerInstance;

    private cTutorial tutorialInstance;

    /// <summary>
    /// Duration in seconds of each bet coin's flight in MatchFoundAnimation.
    /// </summary>
    private float coinsAnimationFactor = 0.7f;

    private GameObject fiendObject;

    private rFiendsGesture playerFiendRef;

    private cMasterPrefs masterPrefRefs;

    public void Open()
    {
        matchmakingInstance = Singleton<cMatchMaking>.Instance;
        gameInstance = Singleton<cGame>.Instance;
        playerInstance = Singleton<cPlayer>.Instance;
        tutorialInstance = Singleton<cTutorial>.Instance;
        masterPrefRefs = Singleton<cMasterPrefs>.Instance;

        Singleton<cGameAudio>.Instance.FadeMusic(0.4f);

        // The created GameObject is kept so Close can pop and destroy the same instance.
        matchMaking = Singleton<cViewStack>.Instance.CreateView("MatchMaking", new System.Action(matchmakingInstance.CloseMatchMaking), ViewScreenType.FullScreenMenu, Layer.Medium, false);

        fiendsSprites = Resources.LoadAll<Sprite>(kChessSetsSpritesPath);

        matchMakingRefs = matchMaking.GetComponent<rMatchMaking>();

        // Room IDs are 1-based against titleSprites: ID 3 selects titleSprites[2]. Tutorial mode
        // forces 0, giving index -1, which SetRoomTitle's range check skips, so the prefab's title
        // stays.
        int roomIDForTitle = Singleton<cRoomSelection>.Instance.GetSelectedRoom().ID;

        if (tutorialInstance.isTutorialMode)
        {
            roomIDForTitle = 0;
        }

        SetRoomTitle(roomIDForTitle - 1);

        // Reset here because the same instance can be opened again after Close.
        isMatchFound = false;
        initialAnimationCompleted = false;

        // Clears opponent text so nothing from a previous match shows before the shuffle starts.
        ResetOpponentInfo();


        matchmakingInstance.StartCoroutine(SetMatchMakingStatus());

        PlayInitialAnimations();

        if (tutorialInstance.isTutorialMode)
        {
            SetPlayerDataInTutorial();
        }
        else
        {
            SetPlayerData();
        }

        // The close button only animates in when cMatchMaking has asked for it.
        if (matchmakingInstance.activateCloseBtnOnRoomJoined)
        {
            ActivateCloseBtn();
        }

		SetBlockerActive(false);

		// Runs last because it needs both matchMakingRefs and masterPrefRefs to be assigned.
		LoadFiendData();
    }

	private void LoadFiendData()
	{
		rFiendMarketItems fiendItemRefs = Singleton<cBackground>.Instance.GetFiendMarketItemsRefs();

		// FiendIndex indexes fiendsList directly, so it must be a valid index; a copy of the fiend
		// is instantiated under the view.
		fiendObject = Object.Instantiate(fiendItemRefs.fiendsList[masterPrefRefs.FiendIndex].gameObject);
		fiendObject.transform.SetParent(matchMakingRefs.playerFiendParent.transform);
		// Scale and position are reset after SetParent, which keeps world placement by default.
		fiendObject.transform.localScale = Vector3.one;
		fiendObject.transform.localPosition = Vector3.zero;

		playerFiendRef = fiendObject.GetComponent<rFiendsGesture>();

		SetProps(fiendItemRefs);
	}

	private void SetProps(rFiendMarketItems fiendItemRefs)
	{
	    // An index of -1 means no prop in that slot, so its image is hidden; the head and neck
	    // slots follow the same rule.
	    if (masterPrefRefs.EyewearIndex != -1)
	    {
	        playerFiendRef.props.eyewear.sprite = fiendItemRefs.eyewearImages[masterPrefRefs.EyewearIndex];
	        playerFiendRef.props.eyewear.gameObject.SetActive(true);
	    }
        else
	    {
	        playerFiendRef.props.eyewear.gameObject.SetActive(false);
	    }

	    if (masterPrefRefs.HeadwearIndex != -1)
	    {
	        playerFiendRef.props.headwear.sprite = fiendItemRefs.headwearImages[masterPrefRefs.HeadwearIndex];
	        playerFiendRef.props.headwear.gameObject.SetActive(true);
	    }
        else
	    {
	        playerFiendRef.props.headwear.gameObject.SetActive(false);
        }

	    if (masterPrefRefs.NeckwearIndex != -1)
	    {
	        playerFiendRef.props.neckwear.sprite = fiendItemRefs.neckwearImages[masterPrefRefs.NeckwearIndex];
	        playerFiendRef.props.neckwear.gameObject.SetActive(true);
	    }
        else
	    {
	        playerFiendRef.props.neckwear.gameObject.SetActive(false);
        }
	}

	void SetRoomTitle(int roomIdIndex)
    {
        // Out-of-range indices, including the tutorial's -1, leave the title untouched.
        if (roomIdIndex >= 0 && roomIdIndex < matchMakingRefs.titleSprites.Length)
        {
            matchMakingRefs.titleBG.sprite = matchMakingRefs.titleSprites[roomIdIndex];
            matchMakingRefs.titleBG.SetNativeSize();
        }
    }

    public void PlayInitialAnimations()
    {
        // Both sides start 35 units up; only their info panels are tweened afterwards.
        matchMakingRefs.playerObject.localPosition = new Vector3(0, 35, 0);
        matchMakingRefs.opponentObject.localPosition = new Vector3(0, 35, 0);

        DG.Tweening.Sequence seq = DOTween.Sequence();

        // Timeline: a 0.5s wait, then logo and both info panels tween together until 0.8s, then VS
        // is shown and scaled to 0.5 until about 1.0s. UpdateOpponentInfo is inserted at the
        // absolute time 0.2s, during the wait, and the completion flag at 3s.
        seq.
            AppendInterval(0.5f).
            Append(matchMakingRefs.logo.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack)).
            Join(matchMakingRefs.playerInfo.DOLocalMoveX(0f, 0.3f).SetEase(Ease.OutBack)).
            Join(matchMakingRefs.opponentInfo.DOLocalMoveX(0f, 0.3f).SetEase(Ease.OutBack)).
            AppendCallback(ActiveVSGameObject).
            Append(matchMakingRefs.vs.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f).SetEase(Ease.OutBack)).
            InsertCallback(0.2f, UpdateOpponentInfo).
            InsertCallback(3f, SetInitialAnimationFlag).
            Play();
    }

    public void UpdateOpponentInfo()
    {
        matchmakingInstance.StartCoroutine(UpdateOpponentInfoCoroutine());
    }

    public void ActiveVSGameObject()
    {
        matchMakingRefs.vs.gameObject.SetActive(true);
    }

    public void PlayExitAnimations()
    {
        // Bet coin groups are hidden at once, not tweened out.
        matchMakingRefs.playerBetCoins.gameObject.SetActive(false);
        matchMakingRefs.opponentBetCoins.gameObject.SetActive(false);

        DG.Tweening.Sequence seq = DOTween.Sequence();

        // All five tweens run together for 0.3s; cMatchMaking is notified at 0.5s, after they
        // finish.
        seq.
            Append(matchMakingRefs.logo.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack)).
            Join(matchMakingRefs.prize.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack)).
            Join(matchMakingRefs.playerInfo.DOLocalMoveX(-500, 0.3f).SetEase(Ease.InBack)).
            Join(matchMakingRefs.vs.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack)).
            Join(matchMakingRefs.opponentInfo.DOLocalMoveX(1000, 0.3f).SetEase(Ease.InBack)).
            InsertCallback(0.5f, matchmakingInstance.ExitAnimationCompleted).
            Play();
    }
    
    /// <summary>
    /// playerFiendRef exists only after LoadFiendData has run in Open.
    /// </summary>
    public Animator[] GetPlayerFiendsRef()
    {
        return playerFiendRef.animators;
    }

    public Animator[] GetOpponentFiendsRef()
    {
        return matchMakingRefs.opponentFiendsAnimators;
    }

    public void MatchFound()
    {
        DisableCloseBtn();
        // The close button shrinks at once, but the reveal still waits for the intro flag.
        matchmakingInstance.StartCoroutine(WaitAfterMatchFoundToCompleteAnimation());
    }

    public IEnumerator WaitAfterMatchFoundToCompleteAnimation()
    {
        // Polls every 0.5s, so isMatchFound can trail the 3s flag by up to half a second. A match
        // found at 1s is revealed between 3.0s and 3.5s.
        while (!initialAnimationCompleted)
        {
            yield return new WaitForSeconds(0.5f);
        }

        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.OpponentFound);

        isMatchFound = true;
    }

    void SetInitialAnimationFlag()
    {
        initialAnimationCompleted = true;
    }
    
    void SetPlayerData()
    {
        mPlayer player = playerInstance.player;

        matchMakingRefs.playerName.text         = player.Name;
        matchMakingRefs.playerLevel.text        = playerInstance.GetLevel().ToString();
        matchMakingRefs.playerTrophies.text     = playerInstance.GetPlayerTrophies().ToString();

        // With no picture, the prefab's default texture stays.
        if (player.Picture != null)
        {
            matchMakingRefs.playerPicture.texture = player.Picture;
        }
    }

    void SetPlayerDataInTutorial()
    {
        matchMakingRefs.playerName.text = tutorialInstance.tutorialPlayerName;
        matchMakingRefs.playerLevel.text = playerInstance.GetLevel().ToString();
        matchMakingRefs.playerTrophies.text = playerInstance.GetPlayerTrophies().ToString();
    }

    public void SetOpponentData()
    {
        mPlayer opponent = playerInstance.opponent;

        matchMakingRefs.opponentName.text       = opponent.Name;
        matchMakingRefs.opponentLevel.text      = opponent.Level.ToString();
        matchMakingRefs.opponentTrophies.text   = opponent.Trophies.ToString();

        LoadOpponentProfilePictureAndName();
    }

    public void LoadOpponentProfilePictureAndName()
    {
        // A real picture replaces the shuffled one. Online without a picture, opponentPicture is
        // shown while the random picture also stays active; offline without a picture, the last
        // shuffled texture remains.
        if (playerInstance.opponent.Picture != null)
        {
            matchMakingRefs.opponentPicture.gameObject.SetActive(true);
            matchMakingRefs.opponentRandomPicture.gameObject.SetActive(false);
            matchMakingRefs.opponentPicture.texture = playerInstance.opponent.Picture;
        }
        else if(!gameInstance.isOfflineMode)
        {
            matchMakingRefs.opponentPicture.gameObject.SetActive(true);
        }
    }

    public void SetMatchMakingText(string matchStatus)
    {
        matchMakingRefs.matchmakingStatus.text = matchStatus;
    }

    void MatchFoundAnimation()
    {
        // The appended chain runs as follows: the VS yoyo (2×0.1s) runs with the prize scale-in
        // (0.3s) until 0.3s, then an interval until 0.5s and the bet groups sliding in until 0.8s.
        // At 0.8s the count-up starts and the piles appear, and the glow shows at 1.1s.
        DG.Tweening.Sequence seq = DOTween.Sequence();

        seq.
            Append(matchMakingRefs.vs.DOScale(new Vector3(3, 3, 3), 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear)).
            Join(matchMakingRefs.prize.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack)).
            AppendInterval(0.2f).
            Append(matchMakingRefs.playerBetCoins.DOLocalMoveX(0, 0.3f).SetEase(Ease.OutBack)).
            Join(matchMakingRefs.opponentBetCoins.DOLocalMoveX(0, 0.3f).SetEase(Ease.OutBack)).
            AppendCallback(StartPrizeCountUpAnimationCoroutine).
            AppendCallback(ActivateBitCoins).
            AppendInterval(0.3f).
            AppendCallback(ShowInstantROundGlow);

        // Each coin is inserted 0.1s after the previous one, starting at 0.6s. With 5 coins,
        // starts fall at 0.6–1.0s and the last lands at 1.7s.
        float time = 0.5f;

        for (int i = 0; i < matchMakingRefs.playerBetCoinsList.Length; i++)
        {
            time += 0.1f;
            seq.Insert(time, matchMakingRefs.playerBetCoinsList[i].DOLocalMove(matchMakingRefs.playerCoinsEndPosition.localPosition, coinsAnimationFactor).SetEase(Ease.InBack));
        }

        // Restarting at 0.5s makes the opponent's coins fly in step with the player's.
        time = 0.5f;

        for (int i = 0; i < matchMakingRefs.opponentBetCoinsList.Length; i++)
        {
            time+=0.1f;
            seq.Insert(time, matchMakingRefs.opponentBetCoinsList[i].DOLocalMove(matchMakingRefs.opponentCoinsEndPosition.localPosition, coinsAnimationFactor).SetEase(Ease.InBack));
        }

        // Appended after the inserted coin tweens too, so it fires once the last coin has landed.
        seq.AppendCallback(AllAnimationsCompleted);
        
        seq.Play();
    }

    private void ActivateBitCoins()
    {
        Singleton<cGameAudio>.Instance.PlaySoundAfterTime(kAudio.SFX.CoinsSfx, 0f, 1, 0.15f);
        matchmakingInstance.StartCoroutine(ActivateBitCoinsCoroutine());
    }

    IEnumerator ActivateBitCoinsCoroutine()
    {
        // Piles appear from the last array entry to the first, 0.06s apart.
        for (int i = matchMakingRefs.betCoinsPiles.Length-1; i >= 0; i--)
        {
            matchMakingRefs.betCoinsPiles[i].gameObject.SetActive(true);

            yield return new WaitForSeconds(0.06f);
        }
    }

    public void ShowInstantROundGlow()
    {
        matchMakingRefs.instantRoundGlow.SetActive(true);
    }

    public void HideInstantROundGlow()
    {
        matchMakingRefs.instantRoundGlow.SetActive(false);
    }

    void AllAnimationsCompleted()
    {
        matchmakingInstance.AnimationCompleted();
    }

    void StartPrizeCountUpAnimationCoroutine()
    {
        matchMakingRefs.matchmakingStatus.gameObject.SetActive(false);
        matchMakingRefs.prizeText.gameObject.SetActive(true);
        matchmakingInstance.StartCoroutine(PrizeCountUpAnimationCoroutine());
    }

    IEnumerator PrizeCountUpAnimationCoroutine()
    {
        int coins = 0;
        int prize = playerInstance.GetBetPrize();

        float factorBasedOnFPS = 0.033f;

        // About 30 steps whatever the prize: 1000 gives steps of 33. For 20, 20×0.033 truncates to
        // 0, so Max gives steps of 1 and 20 updates.
        int coinsBreakDown = Mathf.Max(1, (int)(prize * factorBasedOnFPS));  

        // The step delay scales with coin count: 10 coins give 0.033×1.0 ≈ 0.033s per step.
        float animationFactor = matchMakingRefs.playerBetCoinsList.Length * 0.1f;

        // If the prize is 0 or less the loop never runs and the text keeps its prefab value.
        while (coins < prize)
        {
            yield return new WaitForSeconds(factorBasedOnFPS * animationFactor);

            coins += coinsBreakDown;

            // The final step may overshoot (990 plus 33 is 1023), so the exact prize is shown
            // instead.
            if (coins <= prize)
            {
                matchMakingRefs.prizeText.text = "Prize " + coins.ToString();
            }
            else
            {
                matchMakingRefs.prizeText.text = "Prize " + prize.ToString();
            }
        }
    }

    IEnumerator UpdateOpponentInfoCoroutine()
    {
        int time = 0;

        yield return new WaitForSeconds(0.5f);

        // Shuffles every 0.1s; Random.Range's integer upper bound is exclusive, giving levels 1–9
        // and trophies 800–1799.
        while (!isMatchFound)
        {
            yield return new WaitForSeconds(0.1f);

            Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.FindingOpponent);

            if (matchMakingRefs != null)
            {
                matchMakingRefs.opponentRandomPicture.texture   = GetRandomOpponentProfilePicture();
                matchMakingRefs.opponentName.text               = GetRandomOpponentProfileName();
                time++;
                matchMakingRefs.opponentLevel.text              = Random.Range(1, 10).ToString();
                matchMakingRefs.opponentTrophies.text           = Random.Range(800, 1800).ToString();
            }
        }

        // Skipped if Close nulled the refs, so nothing touches a destroyed view.
        if (matchMakingRefs != null)
        {
            SetOpponentData();
            matchMakingRefs.instantGlow.SetActive(true);
            MatchFoundAnimation();
            matchmakingInstance.fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.MATCH_FOUND, true);

            // Music fades to 0 once the match is revealed, after being faded to 0.4 in Open.
            Singleton<cGameAudio>.Instance.FadeMusic(0f);

            // The glow flashes for only 0.05s.
            yield return new WaitForSeconds(0.05f);
            matchMakingRefs.instantGlow.SetActive(false);
        }
    }

    Texture GetRandomOpponentProfilePicture()
    {
        return playerInstance.GetRandomOpponentProfilePicture();
    }

    string GetRandomOpponentProfileName()
    {
        return playerInstance.GetRandomOpponentProfileName();
    }

    /// <summary>
    /// Linear search by exact sprite name; a new Sprite is returned when none matches.
    /// </summary>
    Sprite GetPieceSprite(string name) {

        for(int i = 0;i<fiendsSprites.Length;i++)
        {
            if (fiendsSprites[i].name.Equals(name))
            {
                return fiendsSprites[i];
            }
        }

        return new Sprite();
    }

    IEnumerator SetMatchMakingStatus()
    {
        int         i   = 0;
        string      matchFinding;

        if (tutorialInstance.isTutorialMode)
        {
            matchFinding = "Randomizing For Fun";
        }
        else
        {
            matchFinding = "Finding Match";
        }

        string      dots = string.Empty;

        while (!isMatchFound)
        {
            yield return new WaitForSeconds(0.5f);

            // Cycles one, two, three dots every 0.5s: i=0 gives ".", 1 "..", 2 "...", 3 "." again.
            if (i % 3 == 0)
            {
                dots = ".";
            }
            else if (i % 3 == 1)
            {
                dots = "..";
            }
            else if (i % 3 == 2)
            {
                dots = "...";
            }
            i++;

            SetMatchMakingText(matchFinding + dots);
        }

        // Shown once after the loop ends and stays until the view closes.
        if (tutorialInstance.isTutorialMode)
        {
            matchFinding = "Let's Go!";
        }
        else
        {
            matchFinding = "Match Found";
        }

            SetMatchMakingText(matchFinding);
    }

    public void ResetOpponentInfo()
    {
        matchMakingRefs.opponentName.text       = string.Empty;
        matchMakingRefs.opponentLevel.text      = string.Empty;
        matchMakingRefs.opponentTrophies.text   = string.Empty;
    }

    public void ActivateCloseBtn()
    {
        Vector3 scale = new Vector3(0.5f, 0.5f, 0.5f);
        // In tutorial mode the button tweens to zero scale, so it stays hidden.
        if (tutorialInstance.isTutorialMode)
        {
            scale = Vector3.zero;
        }

        DG.Tweening.Sequence seq = DOTween.Sequence();

        seq.Append(matchMakingRefs.closeBtn.DOScale(scale, 0.2f).SetEase(Ease.OutBack));

        seq.Play();
    }

    public void DisableCloseBtn()
    {
        DG.Tweening.Sequence seq = DOTween.Sequence();

        // Shrinks over 0.05s so it vanishes almost at once.
        seq.Append(matchMakingRefs.closeBtn.DOScale(Vector3.zero, 0.05f).SetEase(Ease.OutBack));

        seq.Play();
    }

	public void SetBlockerActive(bool _enable)
	{
		// Does nothing once Close has nulled the refs or if the prefab has no blocker.
		if (matchMakingRefs != null)
		{
			if (matchMakingRefs.blocker != null)
			{
				matchMakingRefs.blocker.SetActive(_enable);
			}
		}
	}

    public void Close()
    {
        // Stopped first so no coroutine touches the view while it is popped and destroyed.
        matchmakingInstance.StopAllCoroutines();

        matchMakingRefs = null;

        Singleton<cViewStack>.Instance.PopView(matchMaking);

        isMatchFound = false;

        Object.Destroy(matchMaking);
        
        // Open must run again before any tutorial-dependent method is called.
        tutorialInstance = null;
    }
}
