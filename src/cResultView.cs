/*
 * Builds and runs a match-result screen. Open caches singletons and creates the "Result" view,
 * checks whether a victory-chest slot is free, and starts the opening tweens. It then shows the
 * all-words tab and applies the match outcome to player data through ShowResult, sets the label
 * texts, and starts a looping fiend-gesture coroutine. ShowResult changes persistent player state
 * (trophies, coins, win/loss/draw counts, pending chests) and starts counter coroutines that tick
 * the shown numbers up or down. The stats button path captures current transforms and tweens the
 * layout into a compact stats arrangement, with rows filled by LoadWordStatsRow. Open must run
 * first because most methods read resultRefs or fields it sets, and Close stops tweens and
 * coroutines and destroys the view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Plain C# class rather than a MonoBehaviour, so every coroutine it needs is started on
/// cResult.Instance, and Close stops them there.
/// </summary>
public class cResultView {
	/// <summary>
	/// Component on the created view holding the UI references; it is null until Open runs, which
	/// ShowRematchMessage checks for.
	/// </summary>
	public rResult resultRefs;

	/// <summary>
	/// Filled by InitDefaultValuesForStatsAnim each time the stats panel opens, before the stats
	/// tweens move these objects away from these values.
	/// </summary>
	private float statsBtnDefaultPositionX;
	private float statsDetailsDefaultPositionX;
	private Vector3 trophiesDefaultPosition;
	private float trophiesDefaultScale;
	private Vector3 coinsDefaultPosition;
	private float coinsDefaultScale;
	private Vector3 wordsDefaultPosition;
	private float wordsDefaultScale;
	private Vector3 bannerDefaultPosition;
	private float bannerDefaultScale;
	/// <summary>
	/// Captured in Open by InitDefaultValuesForOpenCloseAnim before PlayInitialAnimations tweens
	/// the same objects, so they hold the prefab's starting scale and positions.
	/// </summary>
	private float bannerOpenDefaultScale;
	private float currenciesOpenDefaultScale;
	private float homeBtnDefaultPosX;
	private float rematchBtnDefaultPosX;

	/// <summary>
	/// Same List objects as cResult's usedWordsList and allWordsList at Open time, not copies; a
	/// later reassignment of those cResult fields is not seen here.
	/// </summary>
	private List<mWordStat> usedWordsItemList;
	private List<mWordStat> allWordsItemList;
	/// <summary>
	/// Room chosen when Open ran; supplies the trophy amounts and the ID that gates the butterfly
	/// loop.
	/// </summary>
	private mRoom selectedRoom;
	private GameObject result;
	private Sprite[] fiendsSprites;
	/// <summary>
	/// Zero until ShowResult's win branch sets it to the room's TrophiesWon; the add-trophies
	/// counter uses this field as its target.
	/// </summary>
	private int calculatedTrophiesOnWin;
	/// <summary>
	/// Words the player formed this match, as passed to Open; drives AddWords and the words counter
	/// target.
	/// </summary>
	private int playerCreatedWordsCount;

	/// <summary>
	/// Endless loop started only for room ID 1, so it can still be null when Close runs.
	/// </summary>
	private Sequence butterflySequence;

	/// <summary>
	/// Latest rematch-message tween, replaced on every ShowRematchMessage call.
	/// </summary>
	private Sequence rematchSequence;

	/// <summary>
	/// Singletons cached in Open; ShowResult re-reads the game and player instances itself before
	/// using them.
	/// </summary>
	private cGame gameInstance;
	private cPlayer playerInstance;
	private cResult resultInstance;

	/// <summary>
	/// Polled once per pass by PlayFiendsResultAnimation; setting it ends the loop after the
	/// current 3-second wait.
	/// </summary>
	public bool stopFiendsAnim;
	/// <summary>
	/// True when fewer victory chests are pending than empty victory slots; decides both whether a
	/// win queues a chest and whether the chest or the "slots full" badge appears.
	/// </summary>
	private bool isEmptyVictorySlotAvailable;
	private Coroutine fiendsCoroutine;

	#region Open/Close View Methods
	/// <summary>
	/// Resets per-match fields first so values from an earlier result screen on the same instance
	/// do not carry over.
	/// </summary>
	public void Open(int _playerCreatedWordsCount) {
		playerCreatedWordsCount = _playerCreatedWordsCount;
		calculatedTrophiesOnWin = 0;
		stopFiendsAnim = false;
		isEmptyVictorySlotAvailable = false;
		gameInstance = cGame.Instance;
		playerInstance = cPlayer.Instance;
		selectedRoom = cRoomSelection.Instance.GetSelectedRoom();
		resultInstance = cResult.Instance;
		usedWordsItemList = resultInstance.usedWordsList;
		allWordsItemList = resultInstance.allWordsList;
		cGameAudio.Instance.PlayMusic(kAudio.BackgroundMusic.ResultScreenBackgroundMusic);

		// The zero offsets set next make the view's RectTransform fill its anchors exactly.
		result = cViewStack.Instance.CreateView("Result", null, ViewScreenType.FullScreenMenu, Layer.Medium);
		resultRefs = result.GetComponent<rResult>();

		result.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		result.GetComponent<RectTransform>().offsetMin = Vector2.zero;

		resultRefs.chestBoxRefs.gameObject.SetActive(false);
		resultRefs.slotFullImg.gameObject.SetActive(false);

		// Example: 2 empty slots with 1 pending chest sets the flag, so a win queues a chest; 2
		// pending with 2 slots leaves it false.
		int chestSlotCount = cChest.Instance.TotalEmptyVictoryChestSlotAvailable();

		if (cChest.Instance.PendingVictoryChestRoomIDs.Count < chestSlotCount) {
			isEmptyVictorySlotAvailable = true;
		}

		// Draws also get the lost banner sprite; only a win keeps the prefab's banner.
		if (gameInstance.matchResult != MatchResult.PlayerWon) {
			resultRefs.bannerImg.sprite = resultRefs.lostBannerSprite;
			resultRefs.rightBannerImg.sprite = resultRefs.lostBannerSprite;
		}

		// Read before PlayInitialAnimations so the values come from the untouched prefab layout,
		// not a mid-tween state.
		InitDefaultValuesForOpenCloseAnim();
		PlayInitialAnimations();

		ShowAllWordsPanel();
		// ShowResult writes rewards and penalties to player data, so a second Open for the same
		// match would apply them twice.
		ShowResult();

		ApplyLangaugeContants();

		// The handle is kept so Close can stop this coroutine by reference.
		fiendsCoroutine = resultInstance.StartCoroutine(PlayFiendsResultAnimation());
	}

#region Default Values for animations.

	private void InitDefaultValuesForOpenCloseAnim() {
		bannerOpenDefaultScale = resultRefs.bannerImg.transform.localScale.x;
		currenciesOpenDefaultScale = resultRefs.coinsObj.localScale.x;
		homeBtnDefaultPosX = resultRefs.homeBtn.localPosition.x;
		rematchBtnDefaultPosX = resultRefs.rematchBtn.localPosition.x;
	}

	/// <summary>
	/// Runs at the start of PlayStatsShowAnimation, so it records where the opening animations left
	/// the banner, stats and counter objects.
	/// </summary>
	private void InitDefaultValuesForStatsAnim() {
		statsBtnDefaultPositionX = resultRefs.statsBtn.localPosition.x;
		statsDetailsDefaultPositionX = resultRefs.statsDetails.localPosition.x;

		trophiesDefaultPosition = resultRefs.trophiesObj.localPosition;
		trophiesDefaultScale = resultRefs.trophiesObj.localScale.x;
		coinsDefaultPosition = resultRefs.coinsObj.localPosition;
		coinsDefaultScale = resultRefs.coinsObj.localScale.x;
		wordsDefaultPosition = resultRefs.wordsObj.localPosition;
		wordsDefaultScale = resultRefs.wordsObj.localScale.x;
		bannerDefaultPosition = resultRefs.bannerImg.transform.localPosition;
		bannerDefaultScale = resultRefs.bannerImg.transform.localScale.x;
	}
#endregion
#endregion

#region Words Stats Panel Methods
	/// <summary>
	/// Fills one row from the used-words or all-words list; row must be a valid index into that
	/// list or the indexer throws.
	/// </summary>
	public void LoadWordStatsRow(int row, rWordStatsRow wordStatsRowRef, bool isUsedWordsTab) {
		List<mWordStat> itemList = usedWordsItemList;

		if (!isUsedWordsTab) {
			itemList = allWordsItemList;
		}

		mWordStat wordStat = itemList[row];

		wordStatsRowRef.wordTxt.text = wordStat.Word;
		wordStatsRowRef.enemyPoints.text = wordStat.EnemyScore.ToString();
		wordStatsRowRef.playerPoints.text = wordStat.PlayerScore.ToString();
		wordStatsRowRef.highlightBg.SetActive(false);

		// Selects only when nothing is selected yet, so the first row loaded into an empty
		// selection is the one picked.
		if (cResult.Instance.currentWordStatRowRef == null) {
			cResult.Instance.WordStatRowSelected(wordStatsRowRef);
		}

		// Applied after PlayerScore was written above, so all-words rows end up showing only the
		// enemy points.
		if (!isUsedWordsTab) {
			wordStatsRowRef.playerPoints.text = string.Empty;
		}
	}

	/// <summary>
	/// Mirror of ShowAllWordsPanel: swaps the selected/unselected tab colours and switches which
	/// panel is active.
	/// </summary>
	public void ShowUsedWordsPanel() {
		resultRefs.usedWordsBtn.color = kResult.SELECTED_TAB_BG_COLOR;
		resultRefs.usedWordsTxtLbl.color = kResult.SELECTED_TAB_TEXT_COLOR;

		resultRefs.allWordsBtn.color = kResult.UNSELECTED_TAB_BG_COLOR;
		resultRefs.allWordsTxtLbl.color = kResult.UNSELECTED_TAB_TEXT_COLOR;

		resultRefs.allWordsPanel.gameObject.SetActive(false);
		resultRefs.usedWordsPanel.gameObject.SetActive(true);
	}

	public void ShowAllWordsPanel() {
		resultRefs.allWordsBtn.color = kResult.SELECTED_TAB_BG_COLOR;
		resultRefs.allWordsTxtLbl.color = kResult.SELECTED_TAB_TEXT_COLOR;

		resultRefs.usedWordsBtn.color = kResult.UNSELECTED_TAB_BG_COLOR;
		resultRefs.usedWordsTxtLbl.color = kResult.UNSELECTED_TAB_TEXT_COLOR;

		resultRefs.usedWordsPanel.gameObject.SetActive(false);
		resultRefs.allWordsPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// These text setters write the given strings unchanged, so any number formatting is left to
	/// the caller.
	/// </summary>
	public void SetLetterPointsCount(string _letterPointsCount) {
		resultRefs.letterPointsCountTxt.text = _letterPointsCount;
	}

	public void SetWordMultiCount(string _wordMultiCount) {
		resultRefs.wordMulCountTxt.text = _wordMultiCount;
	}

	public void SetWordLengthCount(string _wordLengthCount) {
		resultRefs.wordLengthCountTxt.text = _wordLengthCount;
	}

	public void SetTotalCount(string _totalCount) {
		resultRefs.totalCountTxt.text = _totalCount;
	}

	public void SetCurrentStatWord(string _currentStatWord) {
		resultRefs.currentWordTxt.text = _currentStatWord;
	}

	/// <summary>
	/// Writes one letter per tile into the grid text slots by position; there must be at least as
	/// many slots as tiles, and slots past the tile count keep their old text.
	/// </summary>
	public void SetStatBoardLetters(mWordTile[] _wordTiles) {
		for (int i = 0; i < _wordTiles.Length; i++) {
			resultRefs.wordGridCharactersTxt[i].text = _wordTiles[i].Letter;
		}
	}

	/// <summary>
	/// Coroutine that first resets every grid cell to white, then highlights the given cells one at
	/// a time, 0.15 s apart. Indexes are 1-based: index 1 colours wordGridBgs[0], and an index of 0
	/// or above the grid length throws.
	/// </summary>
	public IEnumerator SetStatBoardColor(List<int> _coloredIndexes) {
		float defaultDelay = 0;

		for (int i = 0; i < resultRefs.wordGridBgs.Length; i++) {
			resultRefs.wordGridBgs[i].color = Color.white;
		}

		for (int i = 0; i < _coloredIndexes.Count; i++) {
			resultRefs.wordGridBgs[_coloredIndexes[i] - 1].color = kResult.LETTER_HIGHLIGHT_COLOR;

			yield return new WaitForSeconds(0.15f);
		}
	}
#endregion

#region Animated Text Methods
	/// <summary>
	/// Applies the match outcome to player data and starts the counter animations; the three
	/// counters are zeroed first so each animation starts from 0.
	/// </summary>
	public void ShowResult() {
		playerInstance = cPlayer.Instance;
		gameInstance = cGame.Instance;
		// This amount is added before the outcome is checked, so it applies on a win, loss or draw
		// alike.
		int trophiesOnLoss = playerInstance.GetCalculatedTrophiesOnLoss();
		playerInstance.AddTrophies(trophiesOnLoss);

		int previousCoins = playerInstance.player.TotalCoins;
		int previousTrophies = playerInstance.player.Trophies;

		// The same bet prize counts the coin display up on a win and down on a loss; a draw leaves
		// it at 0.
		int betPrize = playerInstance.GetBetPrize();

		resultRefs.coinsCountTxt.text = string.Empty + 0;
		resultRefs.trophiesCountTxt.text = string.Empty + 0;
		resultRefs.wordsCountTxt.text = string.Empty + 0;

		playerInstance.SetPlayerMaxPoints(cHud.Instance.GetPlayerPoints());
						
		if (gameInstance.matchResult == MatchResult.PlayerWon) {
			// Analytics go out only for AI matches, and clearing AIMatch afterwards keeps a
			// repeated call from sending the report again.
			if (playerInstance.AIMatch) {
				cAnalyticsHelper.Instance.SendBattleAll(playerInstance.AIMatch, "Win");
				playerInstance.AIMatch = false;
			}
			cGameAudio.Instance.PlaySFX(kAudio.SFX.YouWin);

			// In the tutorial the room ID is fixed at 1; otherwise it is the selected room index
			// plus one, so index 2 gives 3. The ID and chest type are appended together so both
			// lists stay paired by position before saving.
			if (isEmptyVictorySlotAvailable) {
				if (cTutorial.Instance.isTutorialMode) {
					cChest.Instance.PendingVictoryChestRoomIDs.Add(1);
				}
				else {
					cChest.Instance.PendingVictoryChestRoomIDs.Add(cRoomSelection.Instance.GetSelectedRoomIndex() + 1);
				}
			
				ChestsType victoryChest = cGameMetaData.Instance.GetVictoryChest();
				cChest.Instance.PendingVictoryChestType.Add(victoryChest);
				cChest.Instance.SavePendingVictoryChests();

				// Only fires when a slot was free, matching PlayInitialAnimations, which shows the
				// chest box only in that case.
				cChest.Instance.ApplyChestLevelSprites(resultRefs.chestBoxRefs, victoryChest);
			}

			if (!cRateUs.Instance.RateUsCompleted) {
				cRateUs.Instance.RateUsVictoriesCount++;
			}

			playerInstance.IncrementGamesWon();
			playerInstance.AddDoubleBetCoins();

			AddCoinsAnimation(betPrize, 1.0f, 0.5f);

			// Stored in the field because AddTrophiesAnimationCoroutine counts up to this field.
			calculatedTrophiesOnWin = selectedRoom.TrophiesWon;

			// Offline, the AI opponent's record mirrors this result: a player win counts as an AI
			// loss and lowers the opponent's trophies by the amount the player gained.
			if (gameInstance.isOfflineMode) {
				playerInstance.IncremantAIGamesLost();
				playerInstance.UpdateOpponentData(playerInstance.opponent.Trophies - calculatedTrophiesOnWin);
			}

			playerInstance.AddTrophies(calculatedTrophiesOnWin);

			AddTrophiesAnimation(calculatedTrophiesOnWin, 1.0f, 0.5f);
			resultRefs.glowObj.SetActive(true);
		}
		else if (gameInstance.matchResult == MatchResult.PlayerLost) {
			if (playerInstance.AIMatch) {
				cAnalyticsHelper.Instance.SendBattleAll(playerInstance.AIMatch, "Loss");
				playerInstance.AIMatch = false;
			}
			cGameAudio.Instance.PlaySFX(kAudio.SFX.YouLose);

			playerInstance.IncrementGamesLost();
			playerInstance.DeductTrophies(selectedRoom.TrophiesLost);

			DeductTrophiesAnimation(selectedRoom.TrophiesLost, 1.0f, 0.5f);
			DeductCoinsAnimation(betPrize, 1.0f, 0.5f);

			// On a loss the opponent gains the room's TrophiesWon, not the TrophiesLost deducted
			// from the player.
			if (gameInstance.isOfflineMode) {
				playerInstance.IncremantAIGamesWon();
				playerInstance.UpdateOpponentData(playerInstance.opponent.Trophies + selectedRoom.TrophiesWon);
			}
			resultRefs.glowObj.SetActive(false);
		}
		else if (gameInstance.matchResult == MatchResult.Draw) {
			if (playerInstance.AIMatch) {
				cAnalyticsHelper.Instance.SendBattleAll(playerInstance.AIMatch, "Draw");
				playerInstance.AIMatch = false;
			}
			cGameAudio.Instance.PlaySFX(kAudio.SFX.Draw);

			playerInstance.AddBetCoins();

			// A draw calls AddBetCoins and leaves both counters at 0 with no animation.
			resultRefs.coinsCountTxt.text = string.Empty + 0;
			resultRefs.trophiesCountTxt.text = string.Empty + 0;

			if (gameInstance.isOfflineMode) {
				playerInstance.IncremantAIGamesDraw();
			}
			playerInstance.IncrementGamesDraw();
			resultRefs.glowObj.SetActive(false);
		}

		// Words are credited for any outcome; with zero words the counter keeps the 0 set above.
		if (playerCreatedWordsCount > 0) {
			playerInstance.AddWords(playerCreatedWordsCount);
			AddWordsAnimation(playerCreatedWordsCount, 1.0f, 0.5f);
		}

		// Runs last so both figures see the won, lost and draw counts just updated above.
		playerInstance.SetPlayerWinPercentage();
		playerInstance.SetPlayerAccuracy();
	}
#endregion

#region Fiends Animation Loop Methods.
	/// <summary>
	/// Re-triggers a fiend gesture every 3 s: RESULT_SHOW with true on a win, with false on a loss,
	/// and BLITZ_MODE on a draw.
	/// </summary>
	private IEnumerator PlayFiendsResultAnimation() {
		while (!stopFiendsAnim) {
			// Checked on every pass rather than once, so the loop ends as soon as the HUD or its
			// gesture object is gone.
			if (cHud.Instance == null || cHud.Instance.fiendGesturesInstance == null) {
				yield break;
			}

			if (gameInstance.matchResult == MatchResult.PlayerWon) {
				cHud.Instance.fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.RESULT_SHOW, true);
			}
			else if (gameInstance.matchResult == MatchResult.PlayerLost) {
				cHud.Instance.fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.RESULT_SHOW, false);
			}
			else {
				cHud.Instance.fiendGesturesInstance.PlayFiendAnimForCatagory(FiendAnimationCatagory.BLITZ_MODE, true);
			}
				
			yield return new WaitForSeconds(3.0f);
		}
	}
#endregion

#region Result Animation Methods

#region Stats Button press Animations
	/// <summary>
	/// Opens the stats view on the used-words tab when any words were used, otherwise keeps the
	/// current tab, and selects that tab's first row if nothing is selected yet.
	/// </summary>
	public void PlayStatsShowAnimation() {
		if (usedWordsItemList.Count > 0) {
			ShowUsedWordsPanel();
			if (resultInstance.currentWordStatRowRef == null) {
				resultInstance.WordStatRowSelected(resultInstance.firstUsedWordStatRowRef);
			}
		}
		else {
			if (resultInstance.currentWordStatRowRef == null) {
				resultInstance.WordStatRowSelected(resultInstance.firstAllWordStatRowRef);
			}
		}

		InitDefaultValuesForStatsAnim();

		resultRefs.statsBtn.gameObject.SetActive(false);
		// Changing anchors shifts where the panel sits, so its world position is saved and
		// restored; later local-X tweens then measure from the parent's centre.
		Vector3 pos = resultRefs.statsDetails.gameObject.transform.position;
		resultRefs.statsDetails.gameObject.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		resultRefs.statsDetails.gameObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		resultRefs.statsDetails.gameObject.transform.position = pos;

		float animTime = 0.25f;
		// Three stages play in turn: banner, glow and right banner shrink and move up; then the
		// trophies, coins and words blocks shrink into a row at y 58; then statsDetails slides to
		// x -220. Each Join runs alongside the preceding Append.
		Sequence sequence = DOTween.Sequence();
		sequence.Append(resultRefs.bannerImg.transform.DOLocalMove(new Vector3(-77f, 130f), animTime).SetEase(Ease.OutBack));
		sequence.Join(resultRefs.bannerImg.transform.DOScale(0.36f, animTime).SetEase(Ease.OutBack));
		
		sequence.Join(resultRefs.glowObj.transform.DOLocalMove(new Vector3(0f, 130f ), animTime).SetEase(Ease.OutBack));
		sequence.Join(resultRefs.glowObj.transform.DOScale( 0.36f, animTime).SetEase(Ease.OutBack));
		
		// A negative X scale mirrors the right banner horizontally.
		sequence.Join(resultRefs.rightBannerImg.transform.DOScaleX(-1.01f, animTime).SetEase(Ease.OutBack));
		
		sequence.Append(resultRefs.trophiesObj.DOLocalMove(new Vector3(-12f, 58f), animTime).SetEase(Ease.OutBack));
		sequence.Join(resultRefs.trophiesObj.transform.DOScale(0.75f, animTime).SetEase(Ease.OutBack ));

		sequence.Join(resultRefs.coinsObj.DOLocalMove(new Vector3(-330f, 58f), animTime).SetEase(Ease.OutBack));
		sequence.Join(resultRefs.coinsObj.transform.DOScale(0.75f, animTime).SetEase(Ease.OutBack));

		sequence.Join(resultRefs.wordsObj.DOLocalMove(new Vector3(318f, 58f), animTime).SetEase(Ease.OutBack));
		sequence.Join(resultRefs.wordsObj.transform.DOScale(0.75f, animTime).SetEase(Ease.OutBack));

		sequence.Append(resultRefs.statsDetails.DOLocalMoveX(-220f, animTime).SetEase(Ease.OutBack));

		// Stars are hidden only after the whole layout change has finished.
		sequence.AppendCallback(() => {
			SetStarParticleActive(false);
		}).Play();
	}

	public void PlayInitialAnimations() {
		// Target X for the home button: 225 normally, or 0 in the tutorial, where the rematch
		// button is hidden.
		float rematchButtonPosition = 225;

		if (cTutorial.Instance.isTutorialMode) {
			// no rematch button in tutorial
			resultRefs.rematchBtn.gameObject.SetActive(false);
			rematchButtonPosition = 0;
		}

		// After a 0.3 s pause the banner and glow scale in; the callback and the Joins after it
		// start together once that step ends.
		float moveAnimTime = 0.45f;

		Sequence sequence = DOTween.Sequence();
		sequence.AppendInterval(0.3f)
			.Append(resultRefs.bannerImg.transform.DOScale(0.5f, moveAnimTime).SetEase(Ease.OutBack))
			.Join(resultRefs.glowObj.transform.DOScale(0.5f, moveAnimTime).SetEase(Ease.OutBack))
			.Join(resultRefs.bannerImg.transform.DOLocalMoveX(-110f, moveAnimTime).SetEase(Ease.OutBack))
			.AppendCallback(()=> {
				// On a win, shows the chest box with its animator state when a slot is free,
				// otherwise scales the "slot full" badge up from zero.
				SetStatOpenAnimEnable(true);

				if (gameInstance.matchResult == MatchResult.PlayerWon) {
					if (isEmptyVictorySlotAvailable) {
						resultRefs.chestBoxRefs.gameObject.SetActive(true);
						resultRefs.chestAnimator.Play("Chest_Coming_Info"); 
					}
					else {
						resultRefs.slotFullImg.gameObject.transform.localScale = Vector3.zero;
						resultRefs.slotFullImg.gameObject.SetActive(true);
						resultRefs.slotFullImg.gameObject.transform.DOScale(1.0f, moveAnimTime).SetEase(Ease.OutBack);
					}
				}
			})
			.Join(resultRefs.rematchBtn.transform.DOLocalMoveX(-225f, moveAnimTime).SetEase(Ease.OutBack))
			.Join(resultRefs.homeBtn.transform.DOLocalMoveX(rematchButtonPosition, moveAnimTime).SetDelay(moveAnimTime * 0.3f).SetEase(Ease.OutBack))
			.Join(resultRefs.trophiesObj.transform.DOScale(1.0f, moveAnimTime).SetEase(Ease.OutBack))
			.Join(resultRefs.coinsObj.transform.DOScale(1.0f, moveAnimTime).SetDelay(moveAnimTime * 0.75f).SetEase(Ease.OutBack))
			.Join(resultRefs.wordsObj.transform.DOScale(1.0f, moveAnimTime).SetDelay(moveAnimTime * 1.25f).SetEase(Ease.OutBack))
			.AppendCallback(() => {
				// Last step, after every scale-in: hides the blocker, starts the butterfly only in
				// room ID 1, and turns on the stars only for a win.
				SetBlockerActive(false);
				if (selectedRoom.ID == 1) {
					PlayButterFlyAnimation();
				}

				if (gameInstance.matchResult == MatchResult.PlayerWon) {
					SetStarParticleActive(true);
				}
			}).Play();
	}

	/// <summary>
	/// Endless loop: the butterfly flies linearly for 7 s to its mirrored X at y -100 (start x 400
	/// goes to -400), flips, flies 7 s back to its start X at y -300, waits 1 s, then snaps back to
	/// its start position and scale.
	/// </summary>
	private void PlayButterFlyAnimation() {
		float animationTime = 7.0f;
		butterflySequence = DOTween.Sequence().SetLoops(-1);
		
		Vector3 startPos = resultRefs.butterflyObj.localPosition;

		butterflySequence.Append(resultRefs.butterflyObj.DOLocalMove(new Vector3(startPos.x * -1, -100, 0), animationTime).SetEase(Ease.Linear))
			.AppendCallback(()=> {
				resultRefs.butterflyObj.localScale = new Vector3(-1, 1, 1);
			})
			.Append(resultRefs.butterflyObj.DOLocalMove(new Vector3(startPos.x, -300, 0), animationTime).SetEase(Ease.Linear))
			.AppendInterval(1.0f)
			.AppendCallback(() => {
				resultRefs.butterflyObj.localPosition = startPos;
				resultRefs.butterflyObj.localScale = Vector3.one;
			}).Play();
	}
#endregion

	/// <summary>
	/// Restarts the icon's TweenScaling only if present and not already playing, so calling this on
	/// every counter tick does not cut a running pulse short.
	/// </summary>
	private void PlayIconObjectAnim(GameObject iconObj) {
		TweenScaling scaleAnim = iconObj.GetComponent<TweenScaling>();

		if (scaleAnim != null && !scaleAnim.isPlaying()) {
			scaleAnim.enabled = true;
			scaleAnim.ResetTween();
		}
	}

#region Score Animations
	public void AddCoinsAnimation(int coins, float time, float startDelay = 0f) {
		cResult.Instance.StartCoroutine(AddCoinsAnimationCoroutine(coins, time, startDelay));
	}

	/// <summary>
	/// Waits startDelay, then every 0.033 s adds coins*0.033/time. Example: 100 coins over 1 s adds
	/// 3.3 per tick; after 31 ticks the sum passes 100 and the text is set to exactly 100. With 0
	/// coins the loop never runs.
	/// </summary>
	private IEnumerator AddCoinsAnimationCoroutine(int coins, float time, float startDelay = 0f) {
		yield return new WaitForSeconds(startDelay);

		float initialCoins = 0;
		float factorBasedOnFPS = 0.033f;
		float coinsBreakDown = (coins * factorBasedOnFPS) / time;

		while (initialCoins < coins) {
			yield return new WaitForSeconds(factorBasedOnFPS);
			PlayIconObjectAnim(resultRefs.coinsIcon.gameObject);

			initialCoins += coinsBreakDown;
			if (initialCoins <= coins) {
				resultRefs.coinsCountTxt.text = ((int)initialCoins).ToString();
			}
			else {
				resultRefs.coinsCountTxt.text = coins.ToString();
			}
		}
	}

	public void DeductCoinsAnimation(int coins, float time, float startDelay = 0f) {
		cResult.Instance.StartCoroutine(DeductCoinsAnimationCoroutine(coins, time, startDelay));
	}

	/// <summary>
	/// Same stepping as the add version but counting from 0 down to -coins, so a 100 prize ends
	/// showing "-100"; the cast truncates toward zero on the way.
	/// </summary>
	private IEnumerator DeductCoinsAnimationCoroutine(int coins, float time, float startDelay = 0f) {
		yield return new WaitForSeconds(startDelay);

		float initialCoins = 0;
		float factorBasedOnFPS = 0.033f;
		float coinsBreakDown = (coins * factorBasedOnFPS) / time;

		while (initialCoins > -coins) {
			yield return new WaitForSeconds(factorBasedOnFPS);
			PlayIconObjectAnim(resultRefs.coinsIcon.gameObject);

			initialCoins -= coinsBreakDown;
			if (initialCoins >= -coins) {
				resultRefs.coinsCountTxt.text = ((int)initialCoins).ToString();
			}
			else {
				resultRefs.coinsCountTxt.text = (-coins).ToString();
			}
		}
	}

	public void AddTrophiesAnimation(int trophies, float time, float startDelay = 0f) {
		cResult.Instance.StartCoroutine(AddTrophiesAnimationCoroutine(trophies, time, startDelay));
	}

	/// <summary>
	/// The step size comes from the trophies argument while the loop's target is
	/// calculatedTrophiesOnWin; ShowResult passes that same field, and with it at 0 the loop never
	/// runs.
	/// </summary>
	private IEnumerator AddTrophiesAnimationCoroutine(int trophies, float time, float startDelay = 0f) {
		yield return new WaitForSeconds(startDelay);

		float initialTrophies = 0;
		float factorBasedOnFPS = 0.033f;
		float trophiesBreakDown = (trophies * factorBasedOnFPS) / time;

		while (initialTrophies < calculatedTrophiesOnWin) {
			yield return new WaitForSeconds(factorBasedOnFPS);
			PlayIconObjectAnim(resultRefs.trophiesIcon.gameObject);
			
			initialTrophies += trophiesBreakDown;
			if (initialTrophies <= calculatedTrophiesOnWin) {
				resultRefs.trophiesCountTxt.text = ((int)initialTrophies).ToString();
			}
			else {
				resultRefs.trophiesCountTxt.text = calculatedTrophiesOnWin.ToString();
			}
		}
	}

	public void DeductTrophiesAnimation(int trophies, float time, float startDelay = 0f) {
		cResult.Instance.StartCoroutine(DeductTrophiesAnimationCoroutine(trophies, time, startDelay));
	}

	/// <summary>
	/// Counts down to -selectedRoom.TrophiesLost, the same value ShowResult passes as trophies.
	/// </summary>
	private IEnumerator DeductTrophiesAnimationCoroutine(int trophies, float time, float startDelay = 0f) {
		yield return new WaitForSeconds(startDelay);

		float initialTrophies = 0;
		float factorBasedOnFPS = 0.033f;
		float trophiesBreakDown = (trophies * factorBasedOnFPS) / time;

		while (initialTrophies > -selectedRoom.TrophiesLost) {
			yield return new WaitForSeconds(factorBasedOnFPS);
			PlayIconObjectAnim(resultRefs.trophiesIcon.gameObject);

			initialTrophies -= trophiesBreakDown;

			if (initialTrophies >= -selectedRoom.TrophiesLost) {
				resultRefs.trophiesCountTxt.text = ((int)initialTrophies).ToString();
			}
			else {
				resultRefs.trophiesCountTxt.text = (-selectedRoom.TrophiesLost).ToString();
			}
		}
	}

	public void AddWordsAnimation(int words, float time, float startDelay = 0f) {
		cResult.Instance.StartCoroutine(AddWordsAnimationCoroutine(words, time, startDelay));
	}

	/// <summary>
	/// The target is the playerCreatedWordsCount field, which ShowResult also passes as words.
	/// </summary>
	private IEnumerator AddWordsAnimationCoroutine(int words, float time, float startDelay = 0f) {
		yield return new WaitForSeconds(startDelay);

		float initialWords = 0;
		float factorBasedOnFPS = 0.033f;
		float wordsBreakDown = (words * factorBasedOnFPS) / time;

		while (initialWords < playerCreatedWordsCount) {
			yield return new WaitForSeconds(factorBasedOnFPS);
			PlayIconObjectAnim(resultRefs.wordsIcon.gameObject);

			initialWords += wordsBreakDown;

			if (initialWords <= playerCreatedWordsCount) {
				resultRefs.wordsCountTxt.text = ((int)initialWords).ToString();
			}
			else {
				resultRefs.wordsCountTxt.text = playerCreatedWordsCount.ToString();
			}
		}
	}
#endregion

#endregion

#region Helper Methods
	/// <summary>
	/// Order: flag the fiend loop to stop, kill both tweens if they exist, stop the fiend
	/// coroutine, then every coroutine on cResult, and finally destroy the view.
	/// </summary>
	public void Close() {
		stopFiendsAnim = true;

		if (butterflySequence != null) {
			butterflySequence.Kill();
		}

		if (rematchSequence != null) {
			rematchSequence.Kill();
		}

		if (fiendsCoroutine != null) {
			resultInstance.StopCoroutine(fiendsCoroutine);
		}

		// Stops every coroutine running on cResult.Instance, including the counter coroutines and
		// any started there by other code.
		resultInstance.StopAllCoroutines();
		GameObject.Destroy(result);
	}

	public void SetBlockerActive(bool _enable) {
		resultRefs.blocker.SetActive(_enable);
	}

	private void SetStarParticleActive(bool _enable) {
		resultRefs.starsParticleObj.SetActive(_enable);
	}

	/// <summary>
	/// PlayInitialAnimations turns this Animator on once the banner has settled.
	/// </summary>
	public void SetStatOpenAnimEnable(bool _enable) {
		resultRefs.statsDetails.gameObject.GetComponent<Animator>().enabled = _enable;
	}

	/// <summary>
	/// The result line follows matchResult; the all-words label includes the list count, e.g. "All
	/// Words(12)".
	/// </summary>
	private void ApplyLangaugeContants() {
		if (gameInstance.matchResult == MatchResult.PlayerLost) {
			resultRefs.resultTxt.text = "YOU LOSE";
		}
		else if (gameInstance.matchResult == MatchResult.PlayerWon) {
			resultRefs.resultTxt.text = "YOU WIN";
		}
		else {
			resultRefs.resultTxt.text = "DRAW";
		}

		resultRefs.rematchTxtLbl.text = "REMATCH";
		resultRefs.homeTxtLbl.text = "HOME";
		resultRefs.statsTxtLbl.text = "Stats";
		resultRefs.slotFullTxt.text = "Chest Slots Full!";
		resultRefs.usedWordsTxtLbl.text = "Used Words";
		resultRefs.allWordsTxtLbl.text = "All Words(" + allWordsItemList.Count + ")";
		resultRefs.letterPointsTxtLbl.text = "Letter Points:";
		resultRefs.wordLengthTxtLbl.text = "Length Bonus:";
		resultRefs.wordMulTxtLbl.text = "Words Multiplier:";
		resultRefs.totalTxtLbl.text = "Total";
	}

	/// <summary>
	/// The old tween is killed before the null check, so it stops even when the view is gone; the
	/// text starts at y 960 and eases up to 1020 over 1.3 s.
	/// </summary>
	public void ShowRematchMessage(string text) {
		if (rematchSequence != null) {
			rematchSequence.Kill();
		}

		if (resultRefs == null || resultRefs.rematchText == null) {
			return;
		}

		resultRefs.rematchText.transform.localPosition = new Vector3(0f, 960f, 0f);
		resultRefs.rematchText.gameObject.SetActive(true);
		resultRefs.rematchText.text = text;

		rematchSequence = DOTween.Sequence();
		rematchSequence.Append(resultRefs.rematchText.transform.DOLocalMoveY(1020f, 1.3f).SetEase(Ease.OutQuint));
		rematchSequence.Play();
	}

	/// <summary>
	/// Only tints the button's Image grey; nothing here changes whether it can be clicked.
	/// </summary>
	public void DisableRematchButton() {
		resultRefs.rematchBtn.gameObject.GetComponent<Image>().color = Color.grey;
	}
#endregion
}
