/*
 * Builds and refreshes a scrolling screen of card tiles grouped into four tiers: common, rare,
 * epic and legendary. The first Open creates the view and sorts the master card list into tiers by
 * room. It then lays out the tier sections and spawns the tiles over several frames with
 * coroutines. Later Opens reuse the cached view object and only refresh the existing tiles.
 * UpdateCardInfo marks each tile as locked, upgradable or in progress, and upgradable tiles get a
 * looping DOTween sequence that SetActive pauses or resumes together with the others.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class cCardsView
{
	rCardsView cardsViewRef;
	GameObject cardsView;

	/// <summary>
	/// Every sequence created by PlayUpgradeAnimation is collected here so that SetActive can
	/// toggle them all at once.
	/// </summary>
	List<Sequence> allCardsUpgradeTweens;

	/// <summary>
	/// Tile components for each tier, added by LoadCards in the same order as the matching model
	/// list, so index i in each pair refers to the same card.
	/// </summary>
	List<rCardItem> commonCardItemList;
	List<rCardItem> rareCardItemList;
	List<rCardItem> epicCardItemList;
	List<rCardItem> legendaryCardItemList;

	List<mCard> commonCardsList;
	List<mCard> rareCardsList;
	List<mCard> epicCardsList;
	List<mCard> legendaryCardsList;

	/// <summary>
	/// Layout metrics set in InitializeData: cellHeight and bannerOffset space the tier sections,
	/// while cellWidthOffset and cellHeightOffset step the tiles inside a grid.
	/// </summary>
	float cellHeight;
	float cellWidthOffset;
	float cellHeightOffset;
	float bannerOffset;

	/// <summary>
	/// Cached tier sizes, turned into row counts (four tiles per row) for section placement and
	/// content height.
	/// </summary>
	int commonCardsCount = 0;
	int rareCardsCount = 0;
	int epicCardsCount = 0;
	int legendaryCardsCount = 0;

	/// <summary>
	/// Last tile highlighted by CardClicked; UnselectCard resets its visuals but keeps the
	/// reference.
	/// </summary>
	rCardItem selectedCard;
	cCards cardsInstance;
	cTutorial tutorialInstance;

#region Constructor
	public cCardsView()
	{
	}
#endregion
#region Opening
	/// <summary>
	/// cCardsView is a plain class and cannot run coroutines itself, so every coroutine is started
	/// on the cCards singleton.
	/// </summary>
	public void Open()
	{
		cardsInstance = Singleton<cCards>.Instance;
		tutorialInstance = Singleton<cTutorial> .Instance;

		// The first call builds everything and leaves the new view inactive; clearing
		// isViewFirstOpen sends later calls to the reuse branch.
		if (cardsInstance.isViewFirstOpen) {
			cardsView = cardsInstance.cachedCardsPrefab = Singleton<cViewStack>.Instance.CreateView ("CardsView", null, ViewScreenType.FullScreenMenu, Layer.Lower, false);

			cardsViewRef = cardsView.GetComponent<rCardsView>();

			// InitializeData must run first, since the layout methods read the counts and lists it
			// fills.
			InitializeData ();
			setContentHeight ();
			setScrollContent ();
			Singleton<cCards>.Instance.StartCoroutine(LoadCards());
			SetActive (false);

			cardsInstance.isViewFirstOpen = false;
       	} else {
			// Reuse branch: show the cached view, slide it in and refresh the existing tiles
			// instead of rebuilding them.
			cardsView = cardsInstance.cachedCardsPrefab;
			SetActive (true);
		
			cardsViewRef = cardsView.GetComponent<rCardsView>();

			cardsViewRef.animator.AnimateLeftToCenter(null);
			Singleton<cCards>.Instance.StartCoroutine(UpdateCards());

			cardsInstance.StartCoroutine (PlayCardsCharacterAnimation ());
		}
	}

	/// <summary>
	/// Scans only the common tier and skips locked cards (level at most 1 with no copies); with no
	/// upgradable card it falls back to the first common tile, and an empty list makes that indexer
	/// throw.
	/// </summary>
	public Transform GetUpgradableCardTransform()
	{
		for (int i = 0; i < commonCardItemList.Count; i++) {
			rCardItem rCard = commonCardItemList [i];
			if (rCard.dataModel.Level <= 1 && rCard.dataModel.NoOfCards <= 0) {
				continue;
			}
			// The requirement for Level + 1 is what the card needs next; for example, a level 2
			// card holding 5 copies against a requirement of 4 is returned.
			mCardsLevelProgress currentProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress (rCard.dataModel.Type, rCard.dataModel.Level + 1);

			if (rCard.dataModel.NoOfCards >= currentProgress.NoOfCardsRequired) {
				return rCard.transform;
			}
		}
		return commonCardItemList[0].transform;
	}

	public void InitializeData()
	{
		// Every list is recreated, so each call starts from empty collections before
		// PopulateModels refills them.
		allCardsUpgradeTweens = new List<Sequence>();

		commonCardItemList = new List<rCardItem>();
		rareCardItemList = new List<rCardItem>();
		epicCardItemList = new List<rCardItem>();
		legendaryCardItemList = new List<rCardItem>();

		commonCardsList = new List<mCard>();
		rareCardsList = new List<mCard>();
		epicCardsList = new List<mCard>();
		legendaryCardsList = new List<mCard>();

		PopulateModels();

		cellHeight = 192.5f;
		cellWidthOffset = 190f;
		cellHeightOffset = 275f;
		bannerOffset = 110f;

		commonCardsCount = commonCardsList.Count;
		rareCardsCount = rareCardsList.Count;
		epicCardsCount = epicCardsList.Count;
		legendaryCardsCount = legendaryCardsList.Count;
	
		// Requires cardsViewRef to be set already, as Open does before calling this.
		cardsViewRef.commonLbl.text = "COMMON";
		cardsViewRef.rareLbl.text = "RARE";
		cardsViewRef.epicLbl.text = "EPIC";
		cardsViewRef.legendaryLbl.text = "LEGENDARY";

		cardsViewRef.commonDescriptionLbl.text = "Increases Card’s score";
		cardsViewRef.rareDescriptionLbl.text = "Increases Card’s score";
		cardsViewRef.epicDescriptionLbl.text = "Multiplies Card’s score";
		cardsViewRef.legendaryDescriptionLbl.text = "Multiplies Word score";
	}

	public void PopulateModels()
	{
		// mCard is a class, so the tier lists hold the same objects as the master list rather than
		// copies.
		List<mCard> cardModelList = Singleton<cMasterPrefs>.Instance.CardList;

		for (int i = 0; i < cardModelList.Count; i++) {
			mCard cardModel = cardModelList [i];

			// A card whose type is none of the four tiers is left out of every list.
			if (cardModel.Type == CardType.Common) {
				commonCardsList.Add (cardModel);
			} else if (cardModel.Type == CardType.Rare) {
				rareCardsList.Add (cardModel);
			} else if (cardModel.Type == CardType.Epic) {
				epicCardsList.Add (cardModel);
			} else if (cardModel.Type == CardType.Legendary) {
				legendaryCardsList.Add (cardModel);
			}
		}

		// Each tier is ordered by ascending RoomId; List.Sort is unstable, so cards with equal
		// RoomId may come out in any order.
		commonCardsList.Sort(delegate (mCard a, mCard b) {
			return a.RoomId.CompareTo(b.RoomId);
		});

		rareCardsList.Sort(delegate (mCard a, mCard b) {
			return a.RoomId.CompareTo(b.RoomId);
		});

		epicCardsList.Sort(delegate (mCard a, mCard b) {
			return a.RoomId.CompareTo(b.RoomId);
		});

		legendaryCardsList.Sort(delegate (mCard a, mCard b) {
			return a.RoomId.CompareTo(b.RoomId);
		});
	}
#endregion

#region Card related
	/// <summary>
	/// Hides the overlays, then either shows the tile as locked and returns, or applies tier
	/// styling, progress, level and cost. updateUpgradeAnim is false during the first load, so no
	/// sequence starts then.
	/// </summary>
	public void UpdateCardInfo(rCardItem cardItem, mCard card, bool updateUpgradeAnim = true)
	{
		//Reset everything
		mCardsLevelProgress currentProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress (card.Type, card.Level + 1);

		cardItem.selectedState.SetActive(false);
		cardItem.UpgradeContainer.SetActive(false);
		cardItem.InfoContainer.SetActive(false);
		cardItem.multiplierText.gameObject.SetActive(false);

		cardItem.cardText.text = card.CardName;
		SetLetterAngleAndPosition(cardItem.cardText.gameObject, card.Type);

		// A card at level 1 or below with no copies counts as locked; the early return leaves the
		// progress and level UI hidden by SetDisabledCard.
		if (card.Level <= 1 && card.NoOfCards <= 0) {//Lock card
			cardItem.roomNumText.text = "Room " + card.RoomId;

			if (card.Type == CardType.Legendary) {
				Image itemImage = cardItem.unlockAtContainer.GetComponent<Image> ();

				itemImage.sprite = cardItem.legendaryCardLockRoomRef;
				itemImage.SetNativeSize();

				// Setting the size after SetNativeSize gives the legendary lock badge a fixed 182
				// by 60 size.
				cardItem.unlockAtContainer.GetComponent<RectTransform> ().sizeDelta = new Vector2 (182, 60);
			}

			cardItem.unlockAtContainer.SetActive(true);

			SetDisabledCard (cardItem, card);
			return;
		}

		cardItem.unlockAtContainer.SetActive(false);

		// Replaced below for each tier; a type outside the four keeps the common colour.
		Color selectedLevelColor = kCard.COMMON_LEVEL_COLOR;

		if (card.Type == CardType.Common) {
			cardItem.cardImage.sprite = cardItem.commonCardRef;
			cardItem.infoGlowImage.sprite = cardItem.commonGlowRef;
			cardItem.upgradeGlowImage.sprite = cardItem.commonGlowRef;

			selectedLevelColor = kCard.COMMON_LEVEL_COLOR;

		} else if (card.Type == CardType.Rare) {
			cardItem.cardImage.sprite = cardItem.rareCardRef;
			cardItem.infoGlowImage.sprite = cardItem.rareGlowRef;
			cardItem.upgradeGlowImage.sprite = cardItem.rareGlowRef;

			selectedLevelColor = kCard.RARE_LEVEL_COLOR;

		} else if (card.Type == CardType.Epic) {
			cardItem.cardImage.sprite = cardItem.epicCardRef;
			cardItem.infoGlowImage.sprite = cardItem.epicGlowRef;
			cardItem.upgradeGlowImage.sprite = cardItem.epicGlowRef;
			cardItem.multiplierText.gameObject.SetActive(true);

			// Epic tiles move the multiplier label and squash the card image to 0.98 of its
			// height.
			cardItem.multiplierText.transform.localPosition = new Vector3(0.0f, 101.0f, 0.0f);
			cardItem.cardImage.transform.localScale = new Vector3(1.0f, 0.98f, 1.0f);

			TweenFading epicTweenFading = cardItem.epicCardGlow.GetComponent<TweenFading>();
			cardItem.epicCardGlow.gameObject.SetActive(true);

			if (epicTweenFading != null && !epicTweenFading.enabled) {
				epicTweenFading.enabled = true;
			}

			selectedLevelColor = kCard.EPIC_LEVEL_COLOR;
			// Shows CurrentScore followed by x, so a score of 1.5 reads 1.5x.
			cardItem.multiplierText.text = card.CurrentScore + "x";

		} else if (card.Type == CardType.Legendary) {
			cardItem.cardImage.sprite = cardItem.legendaryCardRef;
			cardItem.infoGlowImage.sprite = cardItem.legendaryGlowRef;
			cardItem.upgradeGlowImage.sprite = cardItem.legendaryGlowRef;
			cardItem.multiplierText.gameObject.SetActive(true);

			cardItem.multiplierText.transform.localPosition = new Vector3(-29.0f, 95.0f, 0.0f);

			TweenFading legendaryTweenFading = cardItem.legendaryCardGlow.GetComponent<TweenFading>();
			cardItem.legendaryCardGlow.gameObject.SetActive(true);

			if (legendaryTweenFading != null && !legendaryTweenFading.enabled) {
				legendaryTweenFading.enabled = true;
			}

			TweenShinning legendaryTweenShinning = cardItem.legendaryCardShine.GetComponent<TweenShinning> ();
			cardItem.legendaryCardShine.gameObject.SetActive(true);

			if (legendaryTweenShinning != null && !legendaryTweenShinning.enabled) {
				legendaryTweenShinning.enabled = true;
			}

			selectedLevelColor = kCard.LEGENDARY_LEVEL_COLOR;
			cardItem.multiplierText.text = card.CurrentScore + "x";
		}

		// With 3 copies and 10 required, the label reads 3/10 and the slider sits at 0.3.
		cardItem.progressText.text = card.NoOfCards + "/" + currentProgress.NoOfCardsRequired;
		cardItem.progress.value = (float)card.NoOfCards / (float)currentProgress.NoOfCardsRequired;

		// Resizes the image to match the sprite that was just assigned.
		cardItem.cardImage.SetNativeSize();
		cardItem.cardImage.gameObject.GetComponent<Button>().enabled = true;
		cardItem.levelText.text = "LEVEL " + card.Level;
		cardItem.levelText.color = selectedLevelColor;
		// Concatenating with string.Empty converts the coin cost number to text.
		cardItem.upgradeCostText.text = string.Empty + currentProgress.CoinsRequired;

		cardItem.bottomContainer.SetActive(true);
		cardItem.levelContainer.SetActive(true);

		// Enough copies: green arrow and bar plus the looping animation. Otherwise: blue, and any
		// running sequence is killed.
		if (card.NoOfCards >= currentProgress.NoOfCardsRequired) {
			cardItem.arrow.sprite = cardItem.greenArrowRef;
			cardItem.progressBar.sprite = cardItem.greenFillBarRef;

			if (updateUpgradeAnim) {
				PlayUpgradeAnimation(cardItem);
			}

		} else {
			cardItem.arrow.sprite = cardItem.blueArrowRef;
			cardItem.progressBar.sprite = cardItem.blueFillBarRef;

			StopUpgradeAnimation(cardItem);
		}
	}

	/// <summary>
	/// Common and epic use the default placement, tilted -13 degrees at (-12, 28). Rare and
	/// legendary tilt the other way, +13 degrees, with rare placed lower at y 15.
	/// </summary>
	public void SetLetterAngleAndPosition(GameObject targetObject, CardType cardType)
	{
		Vector3 letterPos = new Vector3(-12.0f, 28.0f, 0.0f);
		Vector3 letterAngle = new Vector3(0.0f, 0.0f, -13.0f);

		if (cardType == CardType.Rare) {
			letterPos = new Vector3(12.0f, 15.0f, 0.0f);
			letterAngle = new Vector3(0.0f, 0.0f, 13.0f);
		} else if (cardType == CardType.Legendary) {
			letterPos = new Vector3(12.0f, 28.0f, 0.0f);
			letterAngle = new Vector3(0.0f, 0.0f, 13.0f);
		}

		targetObject.transform.localPosition = letterPos;

		Quaternion quaternionAngle = new Quaternion();
		quaternionAngle.eulerAngles = letterAngle;
		targetObject.transform.localRotation = quaternionAngle;
	}

	/// <summary>
	/// Turning off the image's Button stops clicks on a locked tile, and the dark sprite for its
	/// tier replaces the normal art.
	/// </summary>
	private void SetDisabledCard(rCardItem cardItem, mCard card)
	{
		cardItem.cardImage.gameObject.GetComponent<Button>().enabled = false;
		cardItem.bottomContainer.SetActive(false);
		cardItem.levelContainer.SetActive(false);

		if (card.Type == CardType.Common) {
			cardItem.cardImage.sprite = cardItem.commonCardBlackRef;
		} else if (card.Type == CardType.Rare) {
			cardItem.cardImage.sprite = cardItem.rareCardBlackRef;
		} else if (card.Type == CardType.Epic) {
			cardItem.cardImage.sprite = cardItem.epicCardBlackRef;
		} else if (card.Type == CardType.Legendary) {
			cardItem.cardImage.sprite = cardItem.legendaryCardBlackRef;
		}
	}

	/// <summary>
	/// Staggers the tiers: one frame, then common, 0.4 seconds, then rare, and one frame each
	/// before epic and legendary. Each tier's coroutine then runs on its own.
	/// </summary>
	public IEnumerator LoadCards()
	{
		yield return null;

		Singleton<cCards>.Instance.StartCoroutine(LoadCards(commonCardItemList, commonCardsList, cardsViewRef.commonCardsGrid.transform));
		yield return new WaitForSeconds(0.4f);

		Singleton<cCards>.Instance.StartCoroutine(LoadCards(rareCardItemList, rareCardsList, cardsViewRef.rareCardsGrid.transform));
		yield return null;

		Singleton<cCards>.Instance.StartCoroutine(LoadCards(epicCardItemList, epicCardsList, cardsViewRef.epicCardsGrid.transform));
		yield return null;

		Singleton<cCards>.Instance.StartCoroutine(LoadCards(legendaryCardItemList, legendaryCardsList, cardsViewRef.legendaryCardsGrid.transform));
	}

	/// <summary>
	/// Same stagger as the first load. The tutorial hand is placed once the legendary refresh has
	/// started, pointing at an upgradable common card.
	/// </summary>
	public IEnumerator UpdateCards()
	{
		yield return null;

		Singleton<cCards>.Instance.StartCoroutine(UpdateCards(commonCardItemList, commonCardsList));
		yield return new WaitForSeconds(0.4f);

		Singleton<cCards>.Instance.StartCoroutine(UpdateCards(rareCardItemList, rareCardsList));
		yield return null;

		Singleton<cCards>.Instance.StartCoroutine(UpdateCards(epicCardItemList, epicCardsList));
		yield return null;

		Singleton<cCards>.Instance.StartCoroutine(UpdateCards(legendaryCardItemList, legendaryCardsList));

		if (tutorialInstance.isTutorialMode) {
			tutorialInstance.DeactivateHand ();
			tutorialInstance.ActivateHand (new Vector3(105.0f, 40.0f, 0.0f), 0.3f, GetUpgradableCardTransform());
		}
	}

	/// <summary>
	/// Places each section below the one before it, while common keeps its position. For example,
	/// 10 common cards make ceil(2.5) = 3 rows, so rare sits 3 × 192.5 + 110 = 687.5 units below
	/// common.
	/// </summary>
	public void setContentHeight()
	{
		setContentHeight (Mathf.CeilToInt(commonCardsCount / 4f), cardsViewRef.commonCards.transform, cardsViewRef.rareCards.transform);
		setContentHeight (Mathf.CeilToInt(rareCardsCount / 4f), cardsViewRef.rareCards.transform, cardsViewRef.epicCards.transform);
		setContentHeight (Mathf.CeilToInt(epicCardsCount / 4f), cardsViewRef.epicCards.transform, cardsViewRef.legendaryCards.transform);
	}

	public void setScrollContent()
	{
		// For example, 10, 8, 5 and 2 cards give 3 + 2 + 2 + 1 = 8 rows, so the height is 8 ×
		// 192.5 + 4 × 110 + 460 = 2440.
		int totalRows = Mathf.CeilToInt(commonCardsCount / 4f) + 
                         Mathf.CeilToInt(rareCardsCount / 4f) + 
                         Mathf.CeilToInt(epicCardsCount / 4f) + 
                         Mathf.CeilToInt(legendaryCardsCount / 4f);
		Rect rt = cardsViewRef.content.rect;
		rt.height = (totalRows * cellHeight) + 4 * bannerOffset + 140 + 320;

		cardsViewRef.content.sizeDelta = new Vector2 (rt.width, rt.height);

		// Resets the scroll content to its origin.
		cardsViewRef.content.transform.localPosition = Vector3.zero;

		// Setting Transform.parent keeps world positions, so the sections keep the spots just
		// computed while moving under the scroll content.
		cardsViewRef.header.transform.parent = cardsViewRef.content.transform;
		cardsViewRef.commonCards.transform.parent = cardsViewRef.content.transform;
		cardsViewRef.rareCards.transform.parent = cardsViewRef.content.transform;
		cardsViewRef.epicCards.transform.parent = cardsViewRef.content.transform;
		cardsViewRef.legendaryCards.transform.parent = cardsViewRef.content.transform;
	}

	public void setContentHeight(int rows, Transform previousCont, Transform currentCont)
	{
		Vector3 lastPoint = Vector3.zero;
		float offsetHeight = 0;

		// The offset is the height of the previous section's rows plus one banner.
		offsetHeight = rows * cellHeight + bannerOffset;
		lastPoint = previousCont.localPosition;

		currentCont.localPosition = new Vector3 (lastPoint.x, lastPoint.y - offsetHeight, lastPoint.z);
	}

	public IEnumerator LoadCards(List<rCardItem> list, List<mCard> cardModel, Transform parent)
	{
		Vector3 startPos = new Vector3(-235, -135, 0);
		for (int i = 0; i < cardModel.Count; i++) {
			// Yields a frame before tiles 0, 5, 10 and so on, so at most five tiles are built per
			// frame.
			if (i % 5 == 0) {
				yield return null;
			}
				
			GameObject cardItem = GameObject.Instantiate(Resources.Load("CardItem")) as GameObject;

			int currColumn = i % 4;
			int currRow = i / 4;

			// Four columns: tile 5 lands in column 1, row 1, at (-235 + 190, -135 - 275) = (-45,
			// -410).
			Vector3 currPos = new Vector3 (startPos.x + (cellWidthOffset * currColumn), startPos.y - (cellHeightOffset * currRow), startPos.z);

			// Position and scale are set after parenting because the parent setter keeps world
			// values.
			cardItem.transform.parent = parent;
			cardItem.transform.localPosition = currPos;
			cardItem.transform.localScale = new Vector3 (1, 1, 1);

			rCardItem item = cardItem.GetComponent<rCardItem> ();
			item.dataModel = cardModel [i];

			// Passes false so that building a tile never starts its upgrade animation.
			UpdateCardInfo(item, cardModel[i], false);
			list.Add(item);
		}
	}

	/// <summary>
	/// Pairs tiles with models by index, so cardModel must hold at least list.Count entries in the
	/// same order LoadCards used.
	/// </summary>
	public IEnumerator UpdateCards(List<rCardItem> list, List<mCard> cardModel)
	{
		for (int i = 0; i < list.Count; i++) {
			if (i % 5 == 0) {
				yield return null;
			}

			rCardItem item = list [i];
			item.dataModel = cardModel [i];

			UpdateCardInfo (item, cardModel [i]);

			list[i] = item;
		}
	}

	public void CardClicked(rCardItem cardItem)
	{
		//Deselect the one previously selected first;
		UnselectCard();

		if (cardItem.dataModel.Level <= 1 && cardItem.dataModel.NoOfCards <= 0) {
			return;
		}

		if (tutorialInstance.isTutorialMode) {
			tutorialInstance.DeactivateHand ();
			tutorialInstance.ActivateHand (new Vector3(125.0f, -100.0f, 0.0f), 0.3f, GetUpgradableCardTransform());
		}

		mCardsLevelProgress currentProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress (cardItem.dataModel.Type, cardItem.dataModel.Level + 1);

		// An upgradable card shows the upgrade panel, and any other card shows the info panel.
		if (cardItem.dataModel.NoOfCards >= currentProgress.NoOfCardsRequired) {
			cardItem.selectedState.SetActive(true);
			cardItem.UpgradeContainer.SetActive(true);
		} else {
			cardItem.selectedState.SetActive(true);
			cardItem.InfoContainer.SetActive(true);
		}

		cardItem.gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1.0f);

		// Moving the tile out and back makes it the last child, so it draws above its neighbours
		// while enlarged.
		Transform dummyParent = cardItem.transform.parent;
		cardItem.transform.SetParent(dummyParent.parent);
		cardItem.transform.SetParent(dummyParent);

		selectedCard = cardItem;
	}

	public void UnselectCard()
	{
		if (selectedCard != null) {
			selectedCard.selectedState.SetActive (false);
			selectedCard.UpgradeContainer.SetActive (false);
			selectedCard.InfoContainer.SetActive (false);
			selectedCard.gameObject.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// The tutorial step advances before the info screen opens in upgrade mode; InfoClicked opens
	/// the same screen with false.
	/// </summary>
	public void UpgradeClicked(rCardItem cardItem)
	{
		if (tutorialInstance.isTutorialMode) {
			tutorialInstance.ExecuteTutorialNextStep ();
		}

		Singleton<cCardInfo> .Instance.Open(cardItem, true);
	}

	public void InfoClicked(rCardItem cardItem)
	{
		Singleton<cCardInfo> .Instance.Open(cardItem, false);
	}

	public void Close()
	{
		// HideGameObject runs as the completion callback, once the slide out has finished.
		cardsViewRef.animator.AnimateCenterToLeft(new System.Action(HideGameObject));
	}

	public void PlayUpgradeAnimation(rCardItem cardItem)
	{
		// One sequence per tile, created lazily and registered once for SetActive.
		if (cardItem.upgradeCardAnimSeq == null) {
			cardItem.upgradeCardAnimSeq = DOTween.Sequence ();

			if (!allCardsUpgradeTweens.Contains (cardItem.upgradeCardAnimSeq)) {
				allCardsUpgradeTweens.Add (cardItem.upgradeCardAnimSeq);
			}
		}

		// Tweens are appended only while the sequence is not yet initialized, so repeated
		// refreshes of an already running tile do not stack them.
		if (!cardItem.upgradeCardAnimSeq.IsInitialized()) {
			cardItem.upgradeCardAnimSeq.SetLoops (-1);

			cardItem.arrow.transform.localPosition = new Vector3 (cardItem.arrow.transform.localPosition.x, -3.0f, 0.0f);
			cardItem.upgradeShine.transform.localPosition = new Vector3 (-351.0f, cardItem.upgradeShine.transform.localPosition.y, cardItem.upgradeShine.transform.localPosition.z);

			// Loops forever. The shine sweeps from x -351 to 351 in 1 second. Joined with it, the
			// arrow rises to y 10 after a 0.256 second delay and drops back to -3 when that move
			// completes. The end callback snaps the shine back to -351 before the next loop.
			cardItem.upgradeCardAnimSeq.Append (cardItem.upgradeShine.transform.DOLocalMoveX (351.0f, 1.0f))
			.Join (
				cardItem.arrow.transform.DOLocalMoveY(10.0f, 0.16f).SetDelay(0.256f).OnComplete (
					() => cardItem.arrow.transform.DOLocalMoveY(-3.0f, 0.16f).PlayForward())).
			AppendCallback (() => cardItem.upgradeShine.transform.localPosition = new Vector3 (-351.0f, cardItem.upgradeShine.transform.localPosition.y, cardItem.upgradeShine.transform.localPosition.z)).PlayForward();
		}
	}

	public void StopUpgradeAnimation(rCardItem cardItem)
	{
		// Killing and nulling the sequence lets the next PlayUpgradeAnimation build a fresh one.
		if (cardItem.upgradeCardAnimSeq != null) {	//If there is animation attached to the card lying around, kill it.
			cardItem.upgradeCardAnimSeq.Kill ();
			cardItem.upgradeCardAnimSeq = null;
		}
			
		// The start pose is restored even when no sequence existed.
		cardItem.upgradeShine.transform.localPosition = new Vector3 (-351.0f, cardItem.upgradeShine.transform.localPosition.y, cardItem.upgradeShine.transform.localPosition.z);
		cardItem.arrow.transform.localPosition = new Vector3 (cardItem.arrow.transform.localPosition.x, -3.0f, 0.0f);
	}

	private IEnumerator PlayCardsCharacterAnimation() {
		// The integer overload of Random.Range excludes its maximum, so the wait is 7 to 11 whole
		// seconds.
		int randomTime = UnityEngine.Random.Range(7, 12);
		yield return new WaitForSeconds(randomTime);

		if (cardsViewRef.cardsCharacterAnimation != null) {
			// Layer -1 with normalized time 0 plays the state from its start.
			cardsViewRef.cardsCharacterAnimation.Play("CardsShop", -1, 0);
		}
	}

	public void SetParticleEnable(bool enable)
	{
		cardsViewRef.epicParticles.SetActive (enable);
		cardsViewRef.legendaryParticles.SetActive (enable);
	}

	public void SetActive(bool enable)
	{
		cardsView.SetActive(enable);

		// TogglePause flips each tween's state rather than setting it, so shows and hides must
		// alternate to keep tweens running only while the view is visible.
		if (allCardsUpgradeTweens != null) {
			for (int i = 0; i < allCardsUpgradeTweens.Count; i++) {
				allCardsUpgradeTweens [i].TogglePause ();
			}
		}
	}

	public void HideGameObject()
	{
		SetActive (false);
		// Stops every coroutine on the cCards singleton, including tile loading and the character
		// timer; cardsViewRef is fetched again on the next Open.
		cardsInstance.StopAllCoroutines();
		cardsViewRef = null;
	}
#endregion
}
