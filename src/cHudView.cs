/*
 * Drives the in-match heads-up display. Open builds the GameHud view, fills in both players'
 * names, trophies, points and pictures, spawns each side's fiend with its worn props, and fills
 * the chat list. During play, other singletons call in with turns, blitz rounds, timer ticks and
 * scores; these calls switch highlight states and start DOTween sequences on the rHud references.
 * Reconnect calls grey out profile pictures and pulse a wifi icon, and the connection flags are
 * restored as the game reports each side connected. Open must run before anything else, because
 * every other method reads gameHudRefs and the singleton handles it caches.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class cHudView
{
	/// <summary>
	/// The rHud component on the view created in Open, read with GetComponent; it is null until
	/// Open runs.
	/// </summary>
	public rHud gameHudRefs;
	
	/// <summary>
	/// The view object returned by CreateView, handed back to PopView in Close.
	/// </summary>
	private GameObject Hud;
	/// <summary>
	/// Both handles are only ever stopped, through cHud's StopCoroutine, in Close and
	/// HideReconnectingDialog; a null reconnectingCoroutine skips the stop.
	/// </summary>
	private Coroutine reconnectingCoroutine = null;
	private Coroutine remainingTimeCoroutine = null;
	/// <summary>
	/// Both flags start true. ShowReconnectingDialog and Close clear them, and
	/// HideReconnectingDialog sets each back once its side reports Connected.
	/// RemainingTimeCoroutine keeps looping while either one is false.
	/// </summary>
	private bool isPlayerConnected = true;
	private bool isOpponentConnected = true;
	private cGame gameInstance;
	/// <summary>
	/// The last second seen by the timer pulse methods, shared by both of them. -1 means no second
	/// has been seen yet, which lets CheckPlayerTimerScaleAnimation take its reference from the
	/// first call.
	/// </summary>
	private int LocalTime = -1;
	/// <summary>
	/// The first second seen by CheckPlayerTimerScaleAnimation; every 10-second tick is measured
	/// from it.
	/// </summary>
	private int playerTimeAnimationFactor = 0;
	/// <summary>
	/// Set on the first blitz indicator call and never cleared here, so the red colour is applied
	/// once.
	/// </summary>
	private bool isTimeIndicatorActive = false;
	private Sequence blurTextSequence;
	private Vector3 timeDecreaseFactorDefaultPos = Vector3.zero;
	/// <summary>
	/// Kept so that a new message or emoticon can kill the running one. Player messages and player
	/// emoticons share this field, so either one replaces the other.
	/// </summary>
	private Sequence playerChatMessageSequence;
	private Sequence OpponentChatMessageSequence;
	private Sequence floatingTextSequence;
	private Sequence floatingPointsSequence;
	private Sequence bubbleAnimation;
	/// <summary>
	/// The looping wifi fade; it is killed before being replaced and when the dialog hides.
	/// </summary>
	private Sequence reconnectingSeq;
	public bool emoticonPopupEnabled = true;
	public cTutorial tutorialInstance;
	
	public void Open ()
	{
		// The singletons are cached first because LoadData and the fiend loaders read hudInstance,
		// tutorialInstance, masterPrefRefs and playerInstance. gameHudRefs must also be set before
		// LoadData touches any label.
		hudInstance = Singleton<cHud>.Instance;
		gameInstance = Singleton<cGame>.Instance;
		tutorialInstance = Singleton<cTutorial>.Instance;
		masterPrefRefs = Singleton <cMasterPrefs>.Instance;
		playerInstance = Singleton<cPlayer>.Instance;
		// Registers a full-screen menu view on the medium layer and passes cHud's ResignGame as
		// the view's callback.
		Hud = Singleton<cViewStack>.Instance.CreateView("GameHud", Singleton<cHud>.Instance.ResignGame,
													ViewScreenType.FullScreenMenu, Layer.Medium, false);
		gameHudRefs = Hud.GetComponent<rHud>();
		// LoadData runs before LoadOpponentFiendData, so the tutorial placeholder opponent created
		// there does not exist yet while the opponent's name and picture are being filled in.
		LoadData();
		LoadPlayerFiendData();
		LoadOpponentFiendData();
		// The reset means the next SetInitialisingMatchCounter call shows one dot.
		initialisingCounter = 0;
	}

	public void Close ()
	{
		// Clears both connection flags and stops the reconnect coroutine if one is held. It then
		// destroys the rHud object before popping Hud from the view stack.
		isPlayerConnected = false;
		isOpponentConnected = false;
		if (reconnectingCoroutine != null)
			Singleton<cHud>.Instance.StopCoroutine (reconnectingCoroutine);
		Object.Destroy(gameHudRefs.gameObject);
		Singleton<cViewStack>.Instance.PopView(Hud);
	}

	public cHud hudInstance;
	public cPlayer playerInstance;

	GameObject playerFiendObject;
	GameObject opponentFiendObject;
	rFiendsGesture playerFiendRef;
	rFiendsGesture opponentFiendRef;
	cMasterPrefs masterPrefRefs;

	/// <summary>
	/// Clones the fiend prefab at masterPrefRefs.FiendIndex from the market list and parents it
	/// under playerFiendParent. Scale and position are reset so the clone sits at the parent's
	/// origin whatever the prefab's own transform is.
	/// </summary>
	void LoadPlayerFiendData()
	{
		// Spawn Player Fiend
		rFiendMarketItems fiendItemRefs = Singleton<cBackground>.Instance.GetFiendMarketItemsRefs();
		playerFiendObject = Object.Instantiate(fiendItemRefs.fiendsList[masterPrefRefs.FiendIndex].gameObject);
		playerFiendObject.transform.SetParent(gameHudRefs.playerFiendParent.transform);
		playerFiendObject.transform.localScale = Vector3.one;
		playerFiendObject.transform.localPosition = Vector3.zero;
		playerFiendRef = playerFiendObject.GetComponent<rFiendsGesture>();
		SetPlayerFiendProps(fiendItemRefs);
	}

	/// <summary>
	/// Each of the three prop slots follows the same rule. An index of -1 means nothing is worn, so
	/// the image is hidden; any other index picks the sprite from the matching array, for example
	/// EyewearIndex 2 shows eyewearImages[2].
	/// </summary>
	void SetPlayerFiendProps(rFiendMarketItems fiendItemRefs)
	{
		if(masterPrefRefs.EyewearIndex != -1) {
			playerFiendRef.props.eyewear.sprite = fiendItemRefs.eyewearImages[masterPrefRefs.EyewearIndex];
			playerFiendRef.props.eyewear.gameObject.SetActive(true);
		}else {
			playerFiendRef.props.eyewear.gameObject.SetActive(false);
		}

		if(masterPrefRefs.HeadwearIndex != -1) {
			playerFiendRef.props.headwear.sprite = fiendItemRefs.headwearImages[masterPrefRefs.HeadwearIndex];
			playerFiendRef.props.headwear.gameObject.SetActive(true);
		}else {
			playerFiendRef.props.headwear.gameObject.SetActive(false);
		}

		if(masterPrefRefs.NeckwearIndex != -1) {
			playerFiendRef.props.neckwear.sprite = fiendItemRefs.neckwearImages[masterPrefRefs.NeckwearIndex];
			playerFiendRef.props.neckwear.gameObject.SetActive(true);
		}else {
			playerFiendRef.props.neckwear.gameObject.SetActive(false);
		}
	}

	void LoadOpponentFiendData()
	{
		// In tutorial mode with no opponent yet, a blank mPlayer is created and given prop data
		// from an empty string. Outside the tutorial, opponent must already be set or the
		// FiendIndex read below fails.
		if(playerInstance.opponent == null && tutorialInstance.isTutorialMode)
		{
			playerInstance.opponent = new mPlayer();
			playerInstance.SetOpponentPropData(string.Empty);
		}

		rFiendMarketItems fiendItemRefs = Singleton<cBackground>.Instance.GetFiendMarketItemsRefs();
		opponentFiendObject = Object.Instantiate(fiendItemRefs.fiendsList[playerInstance.opponent.FiendIndex].gameObject);
		opponentFiendObject.transform.SetParent(gameHudRefs.opponentFiendParent.transform);
		opponentFiendObject.transform.localScale = Vector3.one;
		opponentFiendObject.transform.localPosition = Vector3.zero;
		opponentFiendRef = opponentFiendObject.GetComponent<rFiendsGesture>();
		SetOpponentFiendProps(fiendItemRefs);
	}

	/// <summary>
	/// Follows the same -1-means-hidden rule as the player's props, but reads the opponent's
	/// indices.
	/// </summary>
	void SetOpponentFiendProps(rFiendMarketItems fiendItemRefs)
	{
		if(playerInstance.opponent.EyewearIndex != -1) {
			opponentFiendRef.props.eyewear.sprite = fiendItemRefs.eyewearImages[playerInstance.opponent.EyewearIndex];
			opponentFiendRef.props.eyewear.gameObject.SetActive(true);
		}else {
			opponentFiendRef.props.eyewear.gameObject.SetActive(false);
		}

		if(playerInstance.opponent.HeadwearIndex != -1) {
			opponentFiendRef.props.headwear.sprite = fiendItemRefs.headwearImages[playerInstance.opponent.HeadwearIndex];
			opponentFiendRef.props.headwear.gameObject.SetActive(true);
		}else {
			opponentFiendRef.props.headwear.gameObject.SetActive(false);
		}

		if(playerInstance.opponent.NeckwearIndex != -1) {
			opponentFiendRef.props.neckwear.sprite = fiendItemRefs.neckwearImages[playerInstance.opponent.NeckwearIndex];
			opponentFiendRef.props.neckwear.gameObject.SetActive(true);
		}else {
			opponentFiendRef.props.neckwear.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Initialize hides both turn banners first. Then the player's data and chat are loaded, and
	/// then the opponent's data. Tutorial steps 1, 2 and 3 use the fixed tutorial opponent; every
	/// other step, and every non-tutorial game, uses the real opponent.
	/// </summary>
	void LoadData()
	{
		Initialize();
		LoadPlayerData();
		LoadChatData();
		if(tutorialInstance.isTutorialMode) {
			if(tutorialInstance.tutorialSteps == 1 || tutorialInstance.tutorialSteps == 2 ||
				tutorialInstance.tutorialSteps == 3)
			{
				LoadOpponentDataForTutorial();
				return;
			}
			else {
				LoadOpponentData();
				return;
			}
		} else {
			LoadOpponentData();
		}
	}

	void Initialize()
	{
		gameHudRefs.playerTurnImage.gameObject.SetActive(false);
		gameHudRefs.opponentTurnImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Walks every chat pack and includes a pack when its price is 0 or its ID is in the purchased
	/// list. The first message reuses the template chatMessageObject itself, and each later one is
	/// a clone. Every message gets its text on both the rChatMessage label and the eChatMessage
	/// field.
	/// </summary>
	public void LoadChatData()
	{
		bool isFirstMessage = true;
		int chatMessages = 0;
		foreach(mChat chatData in Singleton<cEconomyReader>.Instance.ChatPackList)
		{
			if(chatData.Price == 0 || 
				Singleton<cMasterPrefs>.Instance.PurchasedChatPacks.Contains(chatData.ChatPackID))
			{
				for(int i = 0; i < chatData.Messages.Length; i++)
				{
					chatMessages++;
					GameObject chatMsg = null;
					if(isFirstMessage)
					{
						chatMsg = gameHudRefs.chatMessageObject;
						isFirstMessage = false;
					}
					else
					{
						chatMsg = Object.Instantiate(gameHudRefs.chatMessageObject);
					}
					chatMsg.GetComponent<rChatMessage>().chatMessageText.text = chatData.Messages[i];
					chatMsg.GetComponent<eChatMessage>().chatMessage = chatData.Messages[i];
					chatMsg.transform.SetParent(gameHudRefs.chatContentContainer.transform);
					chatMsg.transform.localScale = Vector3.one;
				}
			}
		}
		// With six or fewer messages, the scroller, scrollbar and dialog each lose 46 units of
		// height per row short of seven. For example, 4 messages remove 46 × 3 = 138 and 0
		// messages remove 322. The height is reduced from its current value, not set absolutely.
		if(chatMessages <= 6)
		{
			float heightFactor = 46 * (7 - chatMessages);
			gameHudRefs.chatScrollerRect.sizeDelta = new Vector2(gameHudRefs.chatScrollerRect.sizeDelta.x, gameHudRefs.chatScrollerRect.sizeDelta.y - heightFactor);
			gameHudRefs.chatScrollBarRect.sizeDelta = new Vector2(gameHudRefs.chatScrollBarRect.sizeDelta.x, gameHudRefs.chatScrollBarRect.sizeDelta.y - heightFactor);
			gameHudRefs.chatDialogRect.sizeDelta = new Vector2(gameHudRefs.chatDialogRect.sizeDelta.x, gameHudRefs.chatDialogRect.sizeDelta.y - heightFactor);
		}
			
	}

	public void LoadPlayerData()
	{
		// In tutorial mode the tutorial name replaces the real name, and the battle log takes
		// whatever the label finally shows.
		mPlayer playerData = Singleton<cPlayer>.Instance.player;
		gameHudRefs.playerName.text = playerData.Name;
		if(Singleton<cTutorial>.Instance.isTutorialMode)
			gameHudRefs.playerName.text = Singleton<cTutorial>.Instance.tutorialPlayerName;
		hudInstance.currentBattleLog.PlayerName = gameHudRefs.playerName.text;
		// The shown trophies are Trophies plus GetCalculatedTrophiesOnLoss; for example, 500 and
		// 12 show 512. The battle log parses the label back, so it holds the same sum.
		gameHudRefs.playerTrophies.text = (playerData.Trophies+Singleton<cPlayer>.Instance.GetCalculatedTrophiesOnLoss()).ToString();
		hudInstance.currentBattleLog.PlayerTrophies = int.Parse(gameHudRefs.playerTrophies.text);
		gameHudRefs.playerPoints.text = string.Empty+Singleton<cHud>.Instance.GetPlayerPoints();
		// A real picture keeps the image's existing rect size. Only the temporary picture is
		// resized to its native size.
		if(playerData.Picture != null)
		{
			gameHudRefs.playerProfileImage.texture = playerData.Picture;
		}
		else
		{
			gameHudRefs.playerProfileImage.texture = Singleton<cPlayer>.Instance.GetTempProfilePicture(true);
			gameHudRefs.playerProfileImage.SetNativeSize();
		}
	}

	/// <summary>
	/// Writes the fixed name "Jack" and 200 trophies to both the labels and the battle log; the
	/// points still come from cHud.
	/// </summary>
	private void LoadOpponentDataForTutorial()
	{
		mPlayer opponentData = Singleton<cPlayer>.Instance.opponent;
		gameHudRefs.opponentName.text = "Jack";
		hudInstance.currentBattleLog.OpponentName = gameHudRefs.opponentName.text;
		int opponentOverridenTrophies = 200;
		gameHudRefs.opponentTrophies.text = opponentOverridenTrophies.ToString();
		hudInstance.currentBattleLog.OpponentTrophies = opponentOverridenTrophies;
		gameHudRefs.opponentPoints.text = string.Empty+Singleton<cHud>.Instance.GetOpponentPoints();
		LoadOpponentProfilePicture();
	}

	/// <summary>
	/// opponent must be non-null here, because Name and Trophies are read without a check.
	/// </summary>
	private void LoadOpponentData()
	{
		mPlayer opponentData = Singleton<cPlayer>.Instance.opponent;
		gameHudRefs.opponentName.text = opponentData.Name;
		hudInstance.currentBattleLog.OpponentName = opponentData.Name;
		gameHudRefs.opponentTrophies.text = opponentData.Trophies.ToString();
		hudInstance.currentBattleLog.OpponentTrophies = opponentData.Trophies;
		gameHudRefs.opponentPoints.text = string.Empty+Singleton<cHud>.Instance.GetOpponentPoints();
		LoadOpponentProfilePicture();
	}

	public void LoadOpponentProfilePicture()
	{
		// The scale is reset first so that a mirror applied by an earlier call does not carry
		// over.
		gameHudRefs.opponentProfileImage.transform.localScale = Vector3.one;
		// A real opponent picture is mirrored horizontally with x = -1. Offline games use the
		// current opponent picture from cPlayer. Otherwise the temporary picture is used at native
		// size.
		if(Singleton<cPlayer>.Instance.opponent != null && Singleton<cPlayer>.Instance.opponent.Picture != null)
		{
			gameHudRefs.opponentProfileImage.texture = Singleton<cPlayer>.Instance.opponent.Picture;
			gameHudRefs.opponentProfileImage.transform.localScale = new Vector3(-1,1,1);
		}
		else if(gameInstance.isOfflineMode)
		{
			gameHudRefs.opponentProfileImage.texture = Singleton<cPlayer>.Instance.GetCurrentOpponentProfilePicture();
		}
		else
		{
			gameHudRefs.opponentProfileImage.texture = Singleton<cPlayer>.Instance.GetTempProfilePicture(false);
			gameHudRefs.opponentProfileImage.SetNativeSize();
		}
	}

	/// <summary>
	/// Switches the HUD into the blitz round. It clears both sides' turn highlights, refreshes both
	/// scores, calls EnableClickOnGrid(false), labels the round and plays the blitz banner.
	/// </summary>
	public void ChangeGameMode()
	{
		gameHudRefs.playerDisableState.SetActive(false);
		gameHudRefs.opponentDisableState.SetActive(false);
		gameHudRefs.playerActiveBg.gameObject.SetActive (false);
		gameHudRefs.opponentActiveBg.gameObject.SetActive (false);
		gameHudRefs.playerBgImage.enabled = true;
		gameHudRefs.opponentBgImage.enabled = true;
		SetPlayerPoints(Singleton<cHud>.Instance.GetPlayerPoints());
		SetOpponentPoints(Singleton<cHud>.Instance.GetOpponentPoints());
		Singleton<cWordsBoard>.Instance.EnableClickOnGrid(false);
		SetPlayerGameRound("BLITZ ROUND");
		PlayBlitzModeAnimation();
		// The order of these two checks matters. Tutorial step 7 advances the message and jumps to
		// step 9, and the next check, now seeing 9, pauses the game timer and runs the next
		// tutorial step. So entering at either 7 or 9 leads there.
		if(tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 7)
		{
			tutorialInstance.messageIndex++;
			tutorialInstance.tutorialSteps = 9;
		}

		if(tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 9)
		{
			Singleton<cHud>.Instance.PauseGameTimer();
			tutorialInstance.ExecuteTutorialNextStep();
		}
	}

	/// <summary>
	/// The disable overlay goes on the side whose turn it is not. The active background replaces
	/// the plain background image on the side whose turn it is. Only the active side's score is
	/// refreshed, and EnableClickOnGrid gets false on the player's turn and true on the opponent's.
	/// </summary>
	public void SetTurn (bool isPlayerTurn)
	{
		if(gameHudRefs.playerDisableState != null)
			gameHudRefs.playerDisableState.SetActive(!isPlayerTurn);
		if(gameHudRefs.opponentDisableState != null)
			gameHudRefs.opponentDisableState.SetActive(isPlayerTurn);

		if(isPlayerTurn)
		{
			gameHudRefs.playerActiveBg.gameObject.SetActive (true);
			gameHudRefs.opponentActiveBg.gameObject.SetActive (false);
			gameHudRefs.playerBgImage.enabled = false;
			gameHudRefs.opponentBgImage.enabled = true;
			SetPlayerPoints(Singleton<cHud>.Instance.GetPlayerPoints());
			Singleton<cWordsBoard>.Instance.EnableClickOnGrid(false);
			PlayPlayerTurnAnimation();
			SetPlayerGameRound("YOUR TURN");
		}
		else
		{
			gameHudRefs.playerActiveBg.gameObject.SetActive 	(false);
			gameHudRefs.opponentActiveBg.gameObject.SetActive 	(true);;
			gameHudRefs.playerBgImage.enabled = true;
			gameHudRefs.opponentBgImage.enabled = false;
			SetOpponentPoints(Singleton<cHud>.Instance.GetOpponentPoints());
			Singleton<cWordsBoard>.Instance.EnableClickOnGrid(true);
			PlayOpponentTurnAnimation();
			SetPlayerGameRound("OPPONENT'S TURN");
		}
	}

	public void SetTurnTime (string timeLeft)
	{
		if(gameHudRefs.turnTimeLeft != null)
			gameHudRefs.turnTimeLeft.text = timeLeft;
	}

	/// <summary>
	/// The fill works out to timeLeft / totalTurnTime, so 15 of 30 seconds gives 0.5. A total of
	/// zero gives a non-finite float.
	/// </summary>
	public void SetTurnProgress (float timeLeft, float totalTurnTime)
	{
		if(gameHudRefs.turnFillBar != null)
			gameHudRefs.turnFillBar.fillAmount = 1 - ((totalTurnTime - timeLeft)/totalTurnTime);
	}

	/// <summary>
	/// The banner starts off-screen at x = -1500 and slides to 150 in 0.3 s, where the grid fade
	/// callback fires. It settles to 0 in 0.15 s, drifts to -70 over 0.8 s, then leaves to 1500 in
	/// 0.3 s, about 1.55 s in all. It stays active after leaving.
	/// </summary>
	private void PlayPlayerTurnAnimation()
	{
		gameHudRefs.playerTurnImage.transform.localPosition = new Vector3(-1500,0,0);
		gameHudRefs.playerTurnImage.gameObject.SetActive(true);
		Sequence playerTurnSeq = DOTween.Sequence();
		playerTurnSeq.Append(gameHudRefs.playerTurnImage.transform.DOLocalMoveX(150, 0.3f).SetEase(Ease.Linear));
		playerTurnSeq.AppendCallback(Singleton<cWordsBoard>.Instance.PlayGridFadeAnimation);
		playerTurnSeq.Append(gameHudRefs.playerTurnImage.transform.DOLocalMoveX(0, 0.15f).SetEase(Ease.Linear));
		playerTurnSeq.Append(gameHudRefs.playerTurnImage.transform.DOLocalMoveX(-70, 0.8f).SetEase(Ease.Linear));
		playerTurnSeq.Append(gameHudRefs.playerTurnImage.transform.DOLocalMoveX(1500, 0.3f).SetEase(Ease.Linear));
		playerTurnSeq.Play();

		// The fiend panel grows by 0.05 on x and y from its scale at call time and comes back, two
		// 0.1 s yoyo loops.
		Vector3 tempScale = gameHudRefs.player.localScale;
		Sequence highlightFiendSeq = DOTween.Sequence();
		highlightFiendSeq.Append(gameHudRefs.player.DOScale(new Vector3(tempScale.x+0.05f, tempScale.y+0.05f, 1), 0.1f).SetLoops(2,LoopType.Yoyo));
		highlightFiendSeq.Play();
	}

	/// <summary>
	/// Uses the same path, timing and fiend pulse as the player's version, applied to the
	/// opponent's banner and panel.
	/// </summary>
	private void PlayOpponentTurnAnimation()
	{
		gameHudRefs.opponentTurnImage.transform.localPosition = new Vector3(-1500,0,0);
		gameHudRefs.opponentTurnImage.gameObject.SetActive(true);
		Sequence opponentTurnSeq = DOTween.Sequence();
		opponentTurnSeq.Append(gameHudRefs.opponentTurnImage.transform.DOLocalMoveX(150, 0.3f).SetEase(Ease.Linear));
		opponentTurnSeq.AppendCallback(Singleton<cWordsBoard>.Instance.PlayGridFadeAnimation);
		opponentTurnSeq.Append(gameHudRefs.opponentTurnImage.transform.DOLocalMoveX(0, 0.15f).SetEase(Ease.Linear));
		opponentTurnSeq.Append(gameHudRefs.opponentTurnImage.transform.DOLocalMoveX(-70, 0.8f).SetEase(Ease.Linear));
		opponentTurnSeq.Append(gameHudRefs.opponentTurnImage.transform.DOLocalMoveX(1500, 0.3f).SetEase(Ease.Linear));
		opponentTurnSeq.Play();

		Vector3 tempScale = gameHudRefs.opponent.localScale;
		Sequence highlightFiendSeq = DOTween.Sequence();
		highlightFiendSeq.Append(gameHudRefs.opponent.DOScale(new Vector3(tempScale.x+0.05f, tempScale.y+0.05f, 1), 0.1f).SetLoops(2,LoopType.Yoyo));
		highlightFiendSeq.Play();
	}

	/// <summary>
	/// Runs the same banner path on faster legs (0.2, 0.1, 0.5 and 0.2 s). After that, the "both
	/// go" image pops from zero to full size with an elastic ease, holds 0.5 s and shrinks back,
	/// about 2 s in all.
	/// </summary>
	private void PlayBlitzModeAnimation()
	{
		gameHudRefs.blitzTurnImage.transform.localPosition = new Vector3(-1500,0,0);
		gameHudRefs.bothGoImage.transform.localScale = Vector3.zero;
		gameHudRefs.blitzTurnImage.gameObject.SetActive(true);
		gameHudRefs.bothGoImage.gameObject.SetActive(true);
		Sequence blitzTurnSeq = DOTween.Sequence();
		blitzTurnSeq.Append(gameHudRefs.blitzTurnImage.transform.DOLocalMoveX(150, 0.2f).SetEase(Ease.Linear));
		blitzTurnSeq.AppendCallback(Singleton<cWordsBoard>.Instance.PlayGridFadeAnimation);
		blitzTurnSeq.Append(gameHudRefs.blitzTurnImage.transform.DOLocalMoveX(0, 0.10f).SetEase(Ease.Linear));
		blitzTurnSeq.Append(gameHudRefs.blitzTurnImage.transform.DOLocalMoveX(-70, 0.5f).SetEase(Ease.Linear));
		blitzTurnSeq.Append(gameHudRefs.blitzTurnImage.transform.DOLocalMoveX(1500, 0.2f).SetEase(Ease.Linear));
		blitzTurnSeq.Append(gameHudRefs.bothGoImage.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic,4,4));
		blitzTurnSeq.AppendInterval(0.5f);
		blitzTurnSeq.Append(gameHudRefs.bothGoImage.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutElastic,4,4));
		blitzTurnSeq.Play();
	}

	/// <summary>
	/// This method and SetPlayerGameRound write the same gameTimeLeft label, so round text and time
	/// replace each other, and the last call wins. The parent is reactivated if it is hidden.
	/// </summary>
	public void SetPlayerGameTime (string timeLeft)
	{
		if(gameHudRefs.gameTimeLeft != null)
			gameHudRefs.gameTimeLeft.text = timeLeft;
		if(!gameHudRefs.gameTimeLeft.transform.parent.gameObject.activeInHierarchy)
		{
			gameHudRefs.gameTimeLeft.transform.parent.gameObject.SetActive(true);
		}
	}

	public void SetPlayerGameRound (string text)
	{
		if(gameHudRefs.gameTimeLeft != null)
			gameHudRefs.gameTimeLeft.text = text;
		if(!gameHudRefs.gameTimeLeft.transform.parent.gameObject.activeInHierarchy)
		{
			gameHudRefs.gameTimeLeft.transform.parent.gameObject.SetActive(true);
		}
	}
	int initialisingCounter = 0;
	/// <summary>
	/// The counter cycles 1, 2, 3, 0, so the text shows one, two, then three " ." dots, then none,
	/// and repeats.
	/// </summary>
	public void SetInitialisingMatchCounter()
	{
		initialisingCounter++;
		if(initialisingCounter % 4 == 0)
		{
			initialisingCounter = 0;
		}
		string initialisingTxt = "Initialising Match";
		for(int i = 0; i < initialisingCounter; i++)
		{
			initialisingTxt += " .";
		}
		gameHudRefs.initialisingMatchTxt.text = initialisingTxt;
		if(!gameHudRefs.initialisingMatchTxt.gameObject.activeInHierarchy)
		{
			gameHudRefs.initialisingMatchTxt.gameObject.SetActive(true);
		}
	}

	public void DisableInitialisingTxt()
	{
		if(gameHudRefs.initialisingMatchTxt.gameObject.activeInHierarchy)
		{
			gameHudRefs.initialisingMatchTxt.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing unless the second has changed. For example, a first call at 60 makes 60 the
	/// reference, and calls at 50 and then 40 each tick and pulse the label to 1.5 and back over
	/// 0.4 s. A second that is skipped, such as 51 straight to 49, gives no tick, and a time above
	/// the reference never ticks.
	/// </summary>
	public void CheckPlayerTimerScaleAnimation(int timeLeft)
	{
		if(LocalTime != timeLeft)
		{
			if(LocalTime == -1)
				playerTimeAnimationFactor = timeLeft;
			// Ticks only when the difference from playerTimeAnimationFactor, the first second
			// seen, is a positive multiple of 10. The tutorial mutes the sound but keeps the pulse.
			if((playerTimeAnimationFactor - timeLeft) > 0 && (playerTimeAnimationFactor - timeLeft) % 10 == 0)
			{
				if(!Singleton<cTutorial>.Instance.isTutorialMode)
					Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.TickSfx);
				
				DOTween.Sequence().Append(gameHudRefs.gameTimeLeft.transform.DOScale(new Vector3(1.5f,1.5f,1.5f),0.2f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo)).Play();
			}
			LocalTime = timeLeft;
		}
	}
	/// <summary>
	/// The first call turns the label red. Every call whose second differs from LocalTime resets
	/// the scale to 1 and pulses to 1.2 and back over 0.2 s, so overlapping pulses always start
	/// from 1. It writes LocalTime, which CheckPlayerTimerScaleAnimation also reads.
	/// </summary>
	public void ShowTimeIndicatorInBlitzMode(int timeLeft)
	{
		if(!isTimeIndicatorActive)
		{
			isTimeIndicatorActive = true;
			gameHudRefs.gameTimeLeft.color = Color.red;
			gameHudRefs.gameTimeLeft.transform.localScale = new Vector3(1f,1f,1f);
			DOTween.Sequence().Append(gameHudRefs.gameTimeLeft.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),0.1f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo)).Play();
			LocalTime = timeLeft;
		}
		else if(LocalTime != timeLeft)
		{
			gameHudRefs.gameTimeLeft.transform.localScale = new Vector3(1f,1f,1f);
			DOTween.Sequence().Append(gameHudRefs.gameTimeLeft.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),0.1f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo)).Play();
			LocalTime = timeLeft;
		}
	}

	public void SetPlayerPoints (int points)
	{
		// Each call resets colour and size first. The yellow, larger highlight applies only when
		// the player is strictly ahead and it is the player's turn; for example, 40 against 35
		// qualifies but a tie does not. The opponent's font size is forced back to 175, but its
		// colour is not touched.
		gameHudRefs.playerPoints.text = points+string.Empty;
		gameHudRefs.playerPoints.color = Color.white;
		gameHudRefs.playerPoints.fontSize = 175;
		if(points > Singleton<cHud>.Instance.GetOpponentPoints() && Singleton<cWordsBoard>.Instance.IsPlayerTurn)
		{
			gameHudRefs.playerPoints.color = new Color32(255,251,133,255);
			gameHudRefs.playerPoints.fontSize = 225;
			gameHudRefs.opponentPoints.fontSize = 175;
		}
		// The pulse is relative to the current scale: +0.1 for 0.15 s, then back.
		Vector3 tempScale = gameHudRefs.playerPoints.transform.localScale;
		Sequence highlightPointsSeq = DOTween.Sequence();
		highlightPointsSeq.Append(gameHudRefs.playerPoints.transform.DOScale(new Vector3(tempScale.x+0.1f, tempScale.y+0.1f, 1), 0.15f).SetLoops(2,LoopType.Yoyo));
		highlightPointsSeq.Play();
	}

	/// <summary>
	/// Without internet this returns early, leaving the previous score on screen. It uses the same
	/// highlight rule mirrored, requiring the opponent's turn, and plays no pulse.
	/// </summary>
	public void SetOpponentPoints (int points)
	{
		if (!Singleton<cNetwork>.Instance.IsInternetAvailable())
			return;
		if(gameHudRefs.opponentPoints != null)
		{
			gameHudRefs.opponentPoints.text = points+string.Empty;
			gameHudRefs.opponentPoints.color = Color.white;
			gameHudRefs.opponentPoints.fontSize = 175;
			if(points > Singleton<cHud>.Instance.GetPlayerPoints() && !Singleton<cWordsBoard>.Instance.IsPlayerTurn)
			{
				gameHudRefs.opponentPoints.color = new Color32(255,251,133,255);
				gameHudRefs.opponentPoints.fontSize = 225;
				gameHudRefs.playerPoints.fontSize = 175;
			}
		}
	}

	/// <summary>
	/// Goes straight to AnimationCompleted, so gameplay starts as soon as this is called.
	/// </summary>
	public void PlayInitialAnimation()
	{
		AnimationCompleted ();
	}

	public void ActivitePlayerProfile ()
	{
	}
	public void ActiviteOpponentProfile ()
	{
	}
	public void DeactivitePlayerProfile ()
	{
	}
	public void DeactiviteOpponentProfile ()
	{
	}

	public void AnimationCompleted ()
	{
		Debug.Log("Animation COmpleted");
		// cGame starts gameplay before cHud is told the animations are done.
		Singleton<cGame>.Instance.GameplayStart();
		Singleton<cHud>.Instance.AnimationsCompleted();
	}

	public void ShowReconnectingDialog (bool opponent)
	{
		// For the local player, the reconnecting overlay is shown, the player's picture greys over
		// 0.2 s, and the wifi fade restarts. For the opponent, only the opponent's picture greys,
		// and neither flag changes.
		if(!opponent)
		{
			if(gameHudRefs.reconnecting != null)
				gameHudRefs.reconnecting.SetActive(true);

			Sequence colorSeq = DOTween.Sequence();
			colorSeq.Append(gameHudRefs.playerProfileImage.DOColor(Color.grey,0.2f).SetEase(Ease.Linear)).Play();
			if(reconnectingSeq != null)
				reconnectingSeq.Kill(false);
			reconnectingSeq = DOTween.Sequence();
			// Alpha is set back to 1 so the fade always starts fully visible. 1000 yoyo loops of
			// 0.3 s keep it pulsing for about 300 s.
			Color tempColor = gameHudRefs.wifiSymbol.color;
			tempColor.a = 1;
			gameHudRefs.wifiSymbol.color = tempColor;
			reconnectingSeq.Append(gameHudRefs.wifiSymbol.DOFade(0,0.3f).SetEase(Ease.Linear).SetLoops(1000,LoopType.Yoyo));
			reconnectingSeq.Play().Loops();
			// A flag is cleared only for a side the game does not report as Connected.
			if(gameInstance.PlayerConnection != GameConnectionState.Connected)
				isPlayerConnected = false;
			if(gameInstance.OpponentConnection != GameConnectionState.Connected)
				isOpponentConnected = false;
		}else {
			Sequence colorSeq = DOTween.Sequence();
			colorSeq.Append(gameHudRefs.opponentProfileImage.DOColor(Color.grey,0.2f).SetEase(Ease.Linear)).Play();
		}
		CheckReconnectivityAgain();
	}

	/// <summary>
	/// Both coroutines are stopped only when reconnectingCoroutine is non-null. Each side is
	/// restored to white, with its flag set, only when it reports Connected; a side still
	/// disconnected stays grey and flagged false.
	/// </summary>
	public void HideReconnectingDialog ()
	{
		gameHudRefs.reconnecting.SetActive(false);
		if(reconnectingCoroutine != null)
		{
			Singleton<cHud>.Instance.StopCoroutine (reconnectingCoroutine);
			Singleton<cHud>.Instance.StopCoroutine (remainingTimeCoroutine);
		}
		if(reconnectingSeq != null)
			reconnectingSeq.Kill(false);
		if(gameInstance.PlayerConnection == GameConnectionState.Connected)
		{
			isPlayerConnected = true;
			Sequence colorSeq = DOTween.Sequence();
			colorSeq.Append(gameHudRefs.playerProfileImage.DOColor(Color.white,0.2f).SetEase(Ease.Linear)).Play();
		}
		if(gameInstance.OpponentConnection == GameConnectionState.Connected)
		{
			isOpponentConnected = true;
			Sequence colorSeq = DOTween.Sequence();
			colorSeq.Append(gameHudRefs.opponentProfileImage.DOColor(Color.white,0.2f).SetEase(Ease.Linear)).Play();
		}
		CheckReconnectivityAgain();
	}

	void CheckReconnectivityAgain()
	{
		if(gameInstance.gameState == GameState.GamePlay || gameInstance.gameState == GameState.PreGamePlay)
		{
			if(gameInstance.PlayerConnection != GameConnectionState.Offline && gameInstance.OpponentConnection == GameConnectionState.Offline)
			{
			}
		}
	}

	/// <summary>
	/// Polls once a second and finishes only once both connection flags are true.
	/// </summary>
	public IEnumerator RemainingTimeCoroutine (bool isPlayerReconnecting)
	{
		while(!isPlayerConnected || !isOpponentConnected)
		{
			yield return new WaitForSeconds(1);
		}
	}

	public void AddFloatingText(string floatingText, bool destroyAfterComplete = true)
	{
	}

	void FloatingTextAnimationComplete()
	{
	}

	public void AddFloatingPoints(string floatingText, Vector3 position)
	{
	}

	void FloatingPointsAnimationComplete()
	{
	}

	public void AddBlurText(string text, float waitForSec = 1, bool darkBG = false, bool setColorRed = false)
	{
	}

	public void AddBlurTextAtTop(string text, float waitForSec = 1, float initialSpeed = 0.2f, bool darkBG = false, bool setColorRed = false)
	{
	}

	public void RemoveBlurText()
	{
	}

	void BlurAnimationComplete()
	{
	}

	public void ShowChatMessages()
	{
		// Toggles the chat dialog on each call.
		if(gameHudRefs.chatDialog.activeSelf)
		{
			gameHudRefs.chatDialog.SetActive(false);
		}
		else
		{
			gameHudRefs.chatDialog.SetActive(true);
		}
	}

	public void HideChatMessages()
	{
		gameHudRefs.chatDialog.SetActive(false);
	}

	/// <summary>
	/// The previous sequence is killed so its pending hide cannot cut a new message short. The
	/// bubble pops in over 0.3 s, holds 4 s, shrinks over 0.2 s, and then the object is
	/// deactivated, about 4.5 s in all. ShowPlayerEmoticon kills the same field, which also drops
	/// this hide callback.
	/// </summary>
	public void ShowPlayerChatMessage(string chatMessage)
	{
		gameHudRefs.playerChatMessageObject.SetActive(true);
		gameHudRefs.playerChatMessageObject.transform.localScale = Vector3.zero;
		gameHudRefs.playerChatMessageText.text = chatMessage;
		if(playerChatMessageSequence != null)
			playerChatMessageSequence.Kill();
		playerChatMessageSequence = DOTween.Sequence();
		playerChatMessageSequence.Append(gameHudRefs.playerChatMessageObject.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
		playerChatMessageSequence.AppendInterval(4f);
		playerChatMessageSequence.Append(gameHudRefs.playerChatMessageObject.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack));
		playerChatMessageSequence.AppendCallback(() => {
			HidePlayerChatMessage();
		});
		playerChatMessageSequence.Play();
	}

	void HidePlayerChatMessage()
	{
		gameHudRefs.playerChatMessageObject.SetActive(false);
	}

	public void ShowOpponentChatMessage(string chatMessage)
	{
		if(OpponentChatMessageSequence != null)
			OpponentChatMessageSequence.Kill();
		OpponentChatMessageSequence = DOTween.Sequence();
	}

	void HideOpponentChatMessage()
	{
	}

	public void EnableEmoticonPopup()
	{
	}

	/// <summary>
	/// Acts as a toggle on the flag: when it is set it is cleared through HideEmoticonPopup, and
	/// otherwise it is set.
	/// </summary>
	public void ShowEmoticonPopup()
	{
		if(emoticonPopupEnabled)
		{
			HideEmoticonPopup();
		}
		else
		{
			emoticonPopupEnabled = true;
		}
	}

	public void HideEmoticonPopup()
	{
		emoticonPopupEnabled = false;
	}

	public void ShowPlayerEmoticon(int emoticonId)
	{
		if(playerChatMessageSequence != null)
			playerChatMessageSequence.Kill();
		playerChatMessageSequence = DOTween.Sequence();
	}

	public void HidePlayerEmoticon()
	{
	}

	public void ShowOpponentEmoticon(int emoticonId)
	{
		if(OpponentChatMessageSequence != null)
			OpponentChatMessageSequence.Kill();
		OpponentChatMessageSequence = DOTween.Sequence();
	}

	public void HideOpponentEmoticon()
	{
	}

	/// <summary>
	/// Each of these three plays only the button-press sound.
	/// </summary>
	public void AnimateReviewTimeObject()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
	}

	public void AnimatePlayerTimer()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
	}

	public void AnimateOpponentTimer()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
	}

	/// <summary>
	/// One sequence is shared across all callers, so a new call kills any running bubble on any
	/// transform, leaving that transform at its current scale. totalBubbles × 2 yoyo loops always
	/// form an even count that ends back at the start scale; for example, 3 bubbles at 0.3 s run 6
	/// loops, 1.8 s after startDelay.
	/// </summary>
	public void PlayBubbleAnimation(Transform transform, Vector3 toScale, float startDelay = 0, float speed = 0.3f, int totalBubbles = 1)
	{
		if(bubbleAnimation != null)
			bubbleAnimation.Kill();
		bubbleAnimation = DOTween.Sequence().AppendInterval(startDelay).Append(transform.DOScale(toScale, speed).SetLoops(totalBubbles*2, LoopType.Yoyo)).Play();
	}
	/// <summary>
	/// Returns the animators of the fiend spawned in Open, so this is only valid after Open.
	/// </summary>
	public Animator[] GetPlayerFiendsRef()
	{
		return playerFiendRef.animators;
	}
	public Animator[] GetOpponentFiendsRef()
	{
		return opponentFiendRef.animators;
	}

	/// <summary>
	/// Slides the header up to y = 800 over 0.6 s. Nothing here moves it back.
	/// </summary>
	public void HideGamePlayHeader()
	{
		Sequence animateHeaderSeq = DOTween.Sequence();
		animateHeaderSeq.Append(gameHudRefs.header.transform.DOLocalMoveY(800, 0.6f).SetEase(Ease.OutBack));
		animateHeaderSeq.Play();
	}
	/// <summary>
	/// Slides the bottom bar down to y = -450 over 0.6 s, the counterpart of the header move.
	/// </summary>
	public void HideGamePlayBottom()
	{
		Sequence animateHeaderSeq = DOTween.Sequence();
		animateHeaderSeq.Append(gameHudRefs.bottom.transform.DOLocalMoveY(-450, 0.6f).SetEase(Ease.OutBack));
		animateHeaderSeq.Play();
	}
	public void HideTurnTimer()
	{
		// Hides the turn container and clears both sides' turn highlight states, the same reset
		// ChangeGameMode does.
		gameHudRefs.turnContainer.SetActive(false);
		gameHudRefs.playerDisableState.SetActive(false);
		gameHudRefs.opponentDisableState.SetActive(false);
		gameHudRefs.playerActiveBg.gameObject.SetActive (false);
		gameHudRefs.opponentActiveBg.gameObject.SetActive (false);
		gameHudRefs.playerBgImage.enabled = true;
		gameHudRefs.opponentBgImage.enabled = true;
	}

	public void SetBlockerActive (bool _enable)
	{
		gameHudRefs.blocker.SetActive(_enable);
	}

	public void SetResignButtonActive (bool enable)
	{
		gameHudRefs.resignBtn.SetActive(enable);
	}

	public void HideInternetDialog ()
	{
		// Dismissing this dialog ends the match, reported to cGame as a loss by disconnection.
		HideTurnTimer();
		gameHudRefs.noInternetDialog.SetActive(false);
		Singleton<cGame>.Instance.GameResult (MatchResult.PlayerLost, MatchResultType.Disconnected);
	}

	public void ShowNoInternetDialog()
	{
		// Also hides the reconnecting overlay and turns on cWordsBoard's own blocker, which is
		// separate from the blocker set by SetBlockerActive here.
		gameHudRefs.noInternetDialog.SetActive(true);
		gameHudRefs.reconnecting.SetActive(false);
		Singleton<cWordsBoard>.Instance.SetBlockerActive(true);
	}

	public void EnableShuffle(bool enable)
	{
		// Toggles the component's enabled state; the button's GameObject stays active.
		gameHudRefs.shuffleButton.enabled = enable;
	}

	public void SetTutorialHud()
	{
		// Hides the opponent panel, the turn container, the header and the bottom bar.
		gameHudRefs.opponent.gameObject.SetActive(false);
		gameHudRefs.turnContainer.gameObject.SetActive(false);
		gameHudRefs.header.gameObject.SetActive(false);
		gameHudRefs.bottom.gameObject.SetActive(false);
	}

	public void ShowRematchMessage(string text, bool isPlayer)
	{
		if(isPlayer)
		{
			ShowPlayerRematchMessage(text);
		}else {
			ShowOpponentRematchMessage(text);
		}
	}

	/// <summary>
	/// Only one side's bubble is shown at a time. The background starts at x-scale 0 and grows
	/// sideways to full size in 0.22 s.
	/// </summary>
	public void ShowPlayerRematchMessage(string message)
	{
		gameHudRefs.playerMessageBubble.SetActive(true);
		gameHudRefs.opponentMessageBubble.SetActive(false);
		Vector3 tempScale = Vector3.one;
		gameHudRefs.playerBubbleBG.localScale = new Vector3(0,1,1);
		gameHudRefs.playerBubbleText.text = message;
		DOTween.Sequence().Append(gameHudRefs.playerBubbleBG.DOScale(tempScale, 0.22f).SetEase(Ease.OutBack)).Play();
	}

	public void HidePlayerRematchMessage()
	{
		// Shrinks on every axis but leaves the object active. The next show resets x to 0 with y
		// and z at 1, so it still grows sideways.
		DOTween.Sequence().Append(gameHudRefs.playerBubbleBG.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack)).Play();
	}

	/// <summary>
	/// Mirrors the player's version, showing only the opponent's bubble.
	/// </summary>
	public void ShowOpponentRematchMessage(string message)
	{
		gameHudRefs.playerMessageBubble.SetActive(false);
		gameHudRefs.opponentMessageBubble.SetActive(true);
		Vector3 tempScale = Vector3.one;
		gameHudRefs.opponentBubbleBG.localScale = new Vector3(0,1,1);
		gameHudRefs.opponentBubbleText.text = message;
		DOTween.Sequence().Append(gameHudRefs.opponentBubbleBG.DOScale(tempScale, 0.22f).SetEase(Ease.OutBack)).Play();
	}

	public void HideOpponentRematchMessage()
	{
		DOTween.Sequence().Append(gameHudRefs.opponentBubbleBG.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack)).Play();
	}

}
