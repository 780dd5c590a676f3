/*
 * Runs the chest-opening screen: it builds the view, pops reward cards out one at a time with
 * animated counts, files each finished card into a small summary grid, and reveals that grid once
 * every card is in. Open must run first, because it creates the card lists, caches the singletons
 * and fetches the view references that every other method uses. Each PopCardOut sends the previous
 * card to the summary through RemoveLastCard, then builds the new card and starts either
 * FillLevelBar or IncreaseResourceCount. Those two coroutines share isCardAnimRuning and
 * forceStopAnim, so a pop that arrives mid-count makes the running count jump to its final value.
 * Coroutines are started on the cChestOpen instance, since this plain class cannot start them
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// c chest open view.
/// </summary>
public class cChestOpenView
{
	/// <summary>
	/// Component references of the view created in Open; most methods read their UI objects through
	/// it.
	/// </summary>
	public rChestOpen chestOpenRefs;

	private GameObject chestOpen;
	private mChest selectedChest;

	private cChestOpen chestOpenInstance;
	private cPlayer playerInstance;
	private cChest chestInstance;

	/// <summary>
	/// Cards popped but not yet moved into the summary; entries are taken from index 0 by
	/// RemoveLastCard.
	/// </summary>
	private List<rChestOpenCard> cardObjRefs;
	/// <summary>
	/// Cards already placed in the summary, in pop order; its count drives the grid layout and the
	/// check for the last card.
	/// </summary>
	private List<rChestOpenCard> openedCardsRefs;
	private rChestOpenCard currentCardObjRef;

	/// <summary>
	/// Replaced in Open by the chest's card count; the summary is shown when openedCardsRefs
	/// reaches this number.
	/// </summary>
	private int maxCards = 6;
	/// <summary>
	/// Shared by both count coroutines: the first is set while a count runs, the second asks a
	/// running count to finish at once.
	/// </summary>
	private bool isCardAnimRuning;
	private bool forceStopAnim;

	/// <summary>
	/// Summary grid cursor and spacing, reset in Open because InsertCardToSummaryView changes
	/// maxCols and baseX as cards arrive.
	/// </summary>
	private int rowIndex;
	private int colIndex;
	private float baseY;
	private float baseX = -180f;
	private float deltaX = 120f;
	private float deltaY = 140f;
	int maxCols = 4;

	/// <summary>
	/// Only one blast effect is kept; an older one is destroyed before a new one is made, and again
	/// when the summary shows.
	/// </summary>
	private GameObject blastParticleObject;
	private Coroutine blastCoroutine;
	/// <summary>
	/// Rarity colour chosen in ApplyCardLevel and read by ChangeParticleColor, so ApplyCardLevel
	/// must run before any particle is tinted.
	/// </summary>
	private Color selectedColor;

	private cGameAudio gameAudioInstance;

    /// <summary>
    /// Open the specified _selectedChest.
    /// </summary>
    /// <param name="_selectedChest">_selected chest.</param>
	public void Open( mChest _selectedChest )
	{
		// Fresh lists on each open, so cards from an earlier chest do not count towards this one.
		cardObjRefs = new List<rChestOpenCard>();
		openedCardsRefs = new List<rChestOpenCard>();

		chestOpenInstance = cChestOpen.Instance;
		playerInstance = cPlayer.Instance;
		chestInstance = cChest.Instance;
		gameAudioInstance = cGameAudio.Instance;

		rowIndex = 0;
		colIndex = 0;
		baseY = 0f;
		baseX = -180f;
		deltaX = 120f;
		deltaY = 140f;
		maxCols = 4;

		maxCards = chestOpenInstance.cardsCount;

		// Chests with up to 6 cards use 3 columns, larger ones 4; for example, 6 cards fill two
		// rows of 3.
		if( maxCards < 7 )
		{
			maxCols = 3;
		}

		selectedChest = _selectedChest;
			
		// The view is created through the view stack, with cChestOpen's Close handed over as its
		// close callback.
		chestOpen = cViewStack.Instance.CreateView( "ChestOpen", chestOpenInstance.Close, ViewScreenType.FullScreenMenu, Layer.Medium, false );
		chestOpenRefs = chestOpen.GetComponent<rChestOpen>();

		gameAudioInstance.PlayMusic(kAudio.BackgroundMusic.ChestOpeningBackgroundMusic);
		gameAudioInstance.PlaySFX(kAudio.SFX.ChestIncommingSfx);

		// Zero offsets make the rect match its anchors, so with stretched anchors the view fills
		// its parent.
		chestOpen.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		chestOpen.GetComponent<RectTransform>().offsetMax = Vector2.zero;

		// Skins the chest with the sprites for the selected chest's type and level.
		chestInstance.ApplyChestLevelSprites( chestOpenRefs.chestBoxRefs, chestInstance.GetChestsTypeObject(selectedChest.Type, selectedChest.Level));

		chestOpenRefs.mainChestAnimator.Play( "Chest_Coming" );

        ApplyLangaugeContants();
	}

    /// <summary>
    /// Close this instance.
    /// </summary>
	public void Close()
	{
		// Only the view root is destroyed; the lists and counters stay as they are until the next
		// Open resets them.
		GameObject.Destroy( chestOpenRefs.gameObject );
	}

    /// <summary>
    /// Opens the box.
    /// </summary>
	public void OpenBox()
	{
		// Swaps the closed chest image for the open box and shows the remaining-cards counter.
		chestOpenRefs.closeChestBoxImg.gameObject.SetActive( false );
		chestOpenRefs.openBox.SetActive( true );
		chestOpenRefs.CardsCounterAnimator.gameObject.SetActive( true );
	}

    /// <summary>
    /// Pop the card out.
    /// </summary>
    /// <param name="newCardObj">New card object.</param>
	public void PopCardOut( mCard newCardObj )
	{
		// Input is blocked during the pop; RemoveLastCard lifts the block 0.2 s later unless the
		// new card is legendary.
		SetEnableBlocker( true );

		bool isLegendary = false;

		if( newCardObj.Type == CardType.Legendary )
		{
			isLegendary = true;
		}

		// A count still running for the previous card is told to jump to its final value.
		if( isCardAnimRuning && !forceStopAnim )
		{
			forceStopAnim = true;
		}
		// The coroutine runs synchronously up to its first yield, so it takes the previous card
		// out of cardObjRefs before the new card is added below.
		chestOpenInstance.StartCoroutine(RemoveLastCard(isLegendary));

		GameObject cardObj = GameObject.Instantiate(chestOpenRefs.cardChestOpenPrefab) as GameObject;
		cardObj.transform.parent = chestOpenRefs.cardsParent.transform;
		// Start position of the incoming card, in the local space of cardsParent.
		cardObj.transform.localPosition = new Vector3(-131f, 219f, 0f);//incoming position

		currentCardObjRef = cardObj.GetComponent<rChestOpenCard>();

		cardObjRefs.Add( currentCardObjRef );

		mCard existingCardObj = null;

		currentCardObjRef.isResourceCard = false;

		// Coins and gems have no collection entry; other types look up the owned card to show its
		// level and progress.
		if( newCardObj.Type == CardType.Coins || newCardObj.Type == CardType.Gems  )
		{
			currentCardObjRef.isResourceCard = true;
		}
		else
		{
			existingCardObj = cCards.Instance.GetCard( newCardObj.CardName, newCardObj.Type );
		}

		ApplyCardLevel( currentCardObjRef, newCardObj, existingCardObj, currentCardObjRef.isResourceCard );

		SetEnableCardTypeRelatedObjects( currentCardObjRef, currentCardObjRef.isResourceCard );

		// The owned count already includes this chest's cards, so subtracting gives the count
		// before opening; for example, 12 owned after gaining 5, with 20 required, shows 7/20 and
		// a bar of 0.35.
		if( !currentCardObjRef.isResourceCard )
		{
			//set the max count required to level up the card, not the current count when opening the chest
			currentCardObjRef.CardMaxCount = cGameMetaData.Instance.GetCardLevelProgress( existingCardObj.Type, existingCardObj.Level + 1 ).NoOfCardsRequired;
			currentCardObjRef.CardCurrentCount = existingCardObj.NoOfCards - newCardObj.NoOfCards;

			currentCardObjRef.barTxt.text = currentCardObjRef.CardCurrentCount + "/" + currentCardObjRef.CardMaxCount;
			currentCardObjRef.levelBar.value = (1f / currentCardObjRef.CardMaxCount) * currentCardObjRef.CardCurrentCount;

			// The card may already have enough copies to upgrade before the fill starts.
			CheckForUpgradableCard( currentCardObjRef );
		}
			
		chestOpenRefs.chestBoxParticle.SetActive( true );

		// Replaces any blast left over from the previous pop.
		if( blastParticleObject != null )
		{
			GameObject.Destroy( blastParticleObject );
		}

		blastParticleObject = GameObject.Instantiate(chestOpenRefs.chestBoxBlastParticlePrefab) as GameObject;
		ParticleSystem particleSys = blastParticleObject.GetComponentInChildren<ParticleSystem>();
		if( particleSys != null )
		{
			// Tinted with the rarity colour that ApplyCardLevel set above.
			ChangeParticleColor(ref particleSys);
		}
		blastParticleObject.transform.parent = chestOpenRefs.gameObject.transform; 
		blastParticleObject.transform.localPosition = new Vector3( -20f, -200f, 0f );
		// The large scale presumably offsets the UI canvas scaling of the particle prefab.
		blastParticleObject.transform.localScale = new Vector3( 160f, 160f, 160f );

		// Legendary and Epic cards get their own reveal animations; all other types, resources
		// included, use the plain one.
		if( isLegendary )
		{
			currentCardObjRef.cardAnimator.Play( "Card_Open_Legendary" );
		}
		else if( newCardObj.Type == CardType.Epic )
		{
			currentCardObjRef.cardAnimator.Play( "Card_Open_Epic" );
		}
		else
		{
			currentCardObjRef.cardAnimator.Play( "Card_Open" );
		}


		// Card fills and resource counts both start 0.6 s after the pop.
		if( !currentCardObjRef.isResourceCard )
		{
			chestOpenInstance.StartCoroutine(FillLevelBar( currentCardObjRef, newCardObj.NoOfCards ));
		}
		else
		{
			chestOpenInstance.StartCoroutine( IncreaseResourceCount(currentCardObjRef, newCardObj ) );
		}

		// The chest and the counter animate on every pop.
		chestOpenRefs.mainChestAnimator.Play( "Open_Chest_Popping" );
		chestOpenRefs.CardsCounterAnimator.Play( "Counting_Card_Pop" );
	}

	/// <summary>
	/// Fills the level bar.
	/// </summary>
	/// <returns>The level bar.</returns>
	/// <param name="_currentCardObjRef">_current card object reference.</param>
	/// <param name="_totalNewCount">_total new count.</param>
	private IEnumerator FillLevelBar( rChestOpenCard _currentCardObjRef, int _totalNewCount )
	{
		// Lets the reveal animation play before the bar starts moving.
		yield return new WaitForSeconds( 0.6f );

		float totalNewCount = _totalNewCount;
		float currentCardCount = _currentCardObjRef.CardCurrentCount;
		int initCardCount = _currentCardObjRef.CardCurrentCount;
		float time = 1;
		float factorBasedOnFPS = 0.033f;

		// The rate never drops below 10 cards per second, so small gains finish quickly. Three new
		// cards step 0.33 every 0.033 s, about 10 ticks or 0.33 s; 50 cards step 1.65, about 31
		// ticks or 1 s.
		float minCountSpead = totalNewCount;

		if( minCountSpead < 10 )
		{
			minCountSpead = 10;
		}

		//limit time based on number of cards
		float countBreakDown = (minCountSpead * factorBasedOnFPS) / time;
		// Bar fraction for one card.
		float barIncreaseDelta = (1f / _currentCardObjRef.CardMaxCount);

		isCardAnimRuning = true;

		float lastCount = 0;

		// The conditions are checked again after the wait, because a new pop or the card's
		// destruction can happen during it.
		while( totalNewCount > 0 && !forceStopAnim && _currentCardObjRef != null )
		{
			yield return new WaitForSeconds( factorBasedOnFPS );

			if( totalNewCount > 0 && !forceStopAnim && _currentCardObjRef != null )
			{
				totalNewCount -= countBreakDown;
				currentCardCount += countBreakDown;

				// Clamped because the fractional steps can go past the final count.
				if( currentCardCount > initCardCount + _totalNewCount )
				{
					currentCardCount = initCardCount + _totalNewCount;
				}

				// Values are truncated so the bar and text show whole cards only.
				_currentCardObjRef.levelBar.value = barIncreaseDelta * (int)currentCardCount;
				_currentCardObjRef.barTxt.text = (int)currentCardCount + "/" + _currentCardObjRef.CardMaxCount;

				// Pulses the level animator whenever the whole-card count changes; because
				// lastCount starts at 0, this includes the first tick.
				if( lastCount != (int)currentCardCount )
				{
					_currentCardObjRef.levelAnimator.Play( "Level_Increase" );
				}

				lastCount = (int)currentCardCount;

				_currentCardObjRef.CardCurrentCount = (int)currentCardCount;

				// The upgrade look switches on the moment the count reaches the required number.
				CheckForUpgradableCard( _currentCardObjRef );
			}
		}

		// On a forced stop, the card is set straight to its final count and bar.
		if( forceStopAnim && totalNewCount > 0 && _currentCardObjRef != null )
		{
			_currentCardObjRef.CardCurrentCount = initCardCount + _totalNewCount;
			_currentCardObjRef.levelBar.value = barIncreaseDelta * _currentCardObjRef.CardCurrentCount;
			_currentCardObjRef.barTxt.text = _currentCardObjRef.CardCurrentCount + "/" + _currentCardObjRef.CardMaxCount;
			CheckForUpgradableCard( _currentCardObjRef );
		}

		// Both flags are cleared so the next count starts clean.
		forceStopAnim = false;
		isCardAnimRuning = false;
	}

	/// <summary>
	/// Increases the resource count.
	/// </summary>
	/// <returns>The resource count.</returns>
	/// <param name="_currentCardObjRef">_current card object reference.</param>
	/// <param name="_cardObj">_card object.</param>
	private IEnumerator IncreaseResourceCount( rChestOpenCard _currentCardObjRef, mCard _cardObj )
	{
		float totalNewCount = 0;
		float currentCount = 0;
		int finalCount = 0;

		// The player's totals already include the reward, so the count runs from total minus
		// reward up to total.
		if( _cardObj.Type == CardType.Coins )
		{
			totalNewCount = _cardObj.NoOfCards;
			currentCount = playerInstance.player.TotalCoins - totalNewCount;
			finalCount = playerInstance.player.TotalCoins;
		}
		else if( _cardObj.Type == CardType.Gems )
		{
			totalNewCount = _cardObj.NoOfCards;
			currentCount = playerInstance.player.TotalGems - totalNewCount;
			finalCount = playerInstance.player.TotalGems;
		}

		yield return new WaitForSeconds( 0.6f );

		float time = 1;
		float factorBasedOnFPS = 0.033f;
		// Each tick adds 3.3% of the reward, so any amount takes about 31 ticks, or 1 s; for
		// example, 500 coins rise 16.5 per tick.
		float currencyBreakDown = (totalNewCount * factorBasedOnFPS) / time;

		isCardAnimRuning = true;

		int lastCount = 0;

		// A card type other than coins or gems leaves totalNewCount at 0, so the loop is skipped.
		while( totalNewCount > 0 && !forceStopAnim && _currentCardObjRef != null )
		{
			yield return new WaitForSeconds( factorBasedOnFPS );

			if( totalNewCount > 0 && !forceStopAnim && _currentCardObjRef != null )
			{
				totalNewCount -= currencyBreakDown;
				currentCount += currencyBreakDown;

				// Clamped because the fractional steps can overshoot the final total.
				if( currentCount > finalCount )
				{
					currentCount = finalCount;
				}

				_currentCardObjRef.resourceCountTxt.text = (int)currentCount + "";

				if( lastCount != (int)currentCount )
				{
					_currentCardObjRef.resourceBarAnimator.Play( "Level_Increase" );
				}

				lastCount = (int)currentCount;
			}
		}

		// A forced stop shows the final total immediately.
		if( forceStopAnim && totalNewCount > 0 && _currentCardObjRef != null )
		{
			_currentCardObjRef.resourceCountTxt.text = finalCount + "";
		}

		forceStopAnim = false;
		isCardAnimRuning = false;
	}

	/// <summary>
	/// Swaps in the upgrade arrow and bar and shows the upgrade label once the count reaches the
	/// maximum; the sprite-name check makes this happen only once per card.
	/// </summary>
	private void CheckForUpgradableCard( rChestOpenCard cardRef )
	{
		if( cardRef.CardCurrentCount >= cardRef.CardMaxCount && cardRef.arrowImg.sprite.name != chestOpenRefs.updateArrowSprite.name )
		{
			cardRef.arrowImg.sprite = chestOpenRefs.updateArrowSprite;
			cardRef.fillBarImg.sprite = chestOpenRefs.updateBarSprite;
			cardRef.upgradeAvailbleTxtLbl.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Applies the card level.
	/// </summary>
	/// <param name="cardObjRef">Card object reference.</param>
	/// <param name="newCardObj">New card object.</param>
	/// <param name="existingCardObj">Existing card object.</param>
	/// <param name="isResourceCard">If set to <c>true</c> is resource card.</param>
	private void ApplyCardLevel( rChestOpenCard cardObjRef, mCard newCardObj, mCard existingCardObj, bool isResourceCard )
	{
		// Resource cards use the common card theme and colour.
		if( isResourceCard )
		{
			//set common card theme
			selectedColor = kCardUpgrade.COMMON_CARD_COLOR;
			cardObjRef.cardBackImg.sprite = chestOpenRefs.commonCardBackSprite;
			cardObjRef.cardFrontImg.sprite = chestOpenRefs.commonCardResourceSprite;

			if( newCardObj.Type == CardType.Gems )
			{
				cardObjRef.cardNameTxt.text = "DIAMONDS";
				cardObjRef.cardItemIcon.sprite = chestOpenRefs.diamondsRewardIconSprite;
				cardObjRef.cardItemIcon.SetNativeSize();
				cardObjRef.yourResourceTxtLbl.text = "Your Diamonds:";
				cardObjRef.resourcePlusCountTxtLbl.text = "+" + newCardObj.NoOfCards;
				cardObjRef.resourceIconImg.sprite = chestOpenRefs.diamondsIconSprite;
				cardObjRef.resourceIconImg.SetNativeSize();
				// Shows the total before the reward, the starting point for IncreaseResourceCount.
				cardObjRef.resourceCountTxt.text = "" + (playerInstance.player.TotalGems - newCardObj.NoOfCards);

				// Assigned rather than added, so it holds the amount from the latest gem card
				// only.
				chestOpenInstance.wonDiamonds = newCardObj.NoOfCards;

				gameAudioInstance.PlaySFX(kAudio.SFX.GemsCardPopUp);
			}
			else if( newCardObj.Type == CardType.Coins )
			{
				cardObjRef.cardNameTxt.text = "COINS";
				cardObjRef.cardItemIcon.sprite = chestOpenRefs.coinsRewardIconSprite;
				cardObjRef.cardItemIcon.SetNativeSize();
				cardObjRef.yourResourceTxtLbl.text = "Your Coins:";
				cardObjRef.resourcePlusCountTxtLbl.text = "+" + newCardObj.NoOfCards;
				cardObjRef.resourceIconImg.sprite = chestOpenRefs.coinsIconSprite;
				cardObjRef.resourceIconImg.SetNativeSize();
				cardObjRef.resourceCountTxt.text = "" + (playerInstance.player.TotalCoins - newCardObj.NoOfCards);

				// Assigned rather than added, so it holds the amount from the latest coin card
				// only.
				chestOpenInstance.wonCoins = newCardObj.NoOfCards;

				gameAudioInstance.PlaySFX(kAudio.SFX.CoinsCardPopUp);
			}
			cardObjRef.resourceLbl.text = "Resource Card";
		}
		else
		{
			cardObjRef.letterLblTxt.text = newCardObj.CardName;
			// Shows the owned card's current level, not the level it could be upgraded to.
			cardObjRef.levelTxt.text = string.Format("Level {0}", existingCardObj.Level);
			cardObjRef.upgradeAvailbleTxtLbl.text = "Upgrade Available!";
			cardObjRef.xCountTxt.text = "x" + newCardObj.NoOfCards;

			// Each rarity sets its own sprites, label, colour and sound; Epic and Legendary also
			// tint the rotating glows.
			switch( newCardObj.Type )
			{
				case CardType.Common:
					cardObjRef.cardBackImg.sprite = chestOpenRefs.commonCardBackSprite;
					cardObjRef.cardFrontImg.sprite = chestOpenRefs.commonCardTileSprite;
					cardObjRef.cardNameTxt.text = "Common Card";
					selectedColor = kCardUpgrade.COMMON_CARD_COLOR;
					gameAudioInstance.PlaySFX(kAudio.SFX.CommonCardPopUp);
					break;
				case CardType.Epic:
					cardObjRef.cardBackImg.sprite = chestOpenRefs.epicCardBackSprite;
					cardObjRef.cardFrontImg.sprite = chestOpenRefs.epicCardTileSprite;
					cardObjRef.cardNameTxt.text = "Epic Card";
					selectedColor = kCardUpgrade.EPIC_CARD_COLOR;
					cardObjRef.rotatingGlow1.color = selectedColor;
					cardObjRef.rotatingGlow2.color = selectedColor;
					gameAudioInstance.PlaySFX(kAudio.SFX.EpicCardPopUp);
					break;
				case CardType.Rare:
					cardObjRef.cardBackImg.sprite = chestOpenRefs.rareCardBackSprite;
					cardObjRef.cardFrontImg.sprite = chestOpenRefs.rareCardTileSprite;
					cardObjRef.cardNameTxt.text = "Rare Card";
					selectedColor = kCardUpgrade.RARE_CARD_COLOR;
					gameAudioInstance.PlaySFX(kAudio.SFX.RareCardPopUp);
					break;
				case CardType.Legendary:
					cardObjRef.cardBackImg.sprite = chestOpenRefs.legendaryCardBackSprite;
					cardObjRef.cardFrontImg.sprite = chestOpenRefs.legendaryCardTileSprite;
					cardObjRef.cardNameTxt.text = "Legendary Card";
					selectedColor = kCardUpgrade.LEGENDARY_CARD_COLOR;
					cardObjRef.rotatingGlow1.color = selectedColor;
					cardObjRef.rotatingGlow2.color = selectedColor;
					gameAudioInstance.PlaySFX(kAudio.SFX.LegendaryCardPopUp);
					break;
			}
		}

		// Tints the card's own particles with the colour chosen above.
		ChangeParticleColor( ref cardObjRef.cardParticleSystem );

		// Resizes the front image to its new sprite.
		cardObjRef.cardFrontImg.SetNativeSize();
	}

	/// <summary>
	/// Removes the last card.
	/// </summary>
	/// <returns>The last card.</returns>
	/// <param name="isLegendary">If set to <c>true</c> is legendary.</param>
	public IEnumerator RemoveLastCard( bool isLegendary = false  )
	{
		rChestOpenCard cardRef = null;

		if( cardObjRefs != null && cardObjRefs.Count > 0 )
		{
			// Takes the oldest entry, which is the card shown before the new pop.
			cardRef = cardObjRefs[0];
			cardObjRefs.Remove( cardRef );

			// A card still in the middle of its reveal jumps to the skip animation.
			if( !cardRef.cardAnimator.GetCurrentAnimatorStateInfo(0).IsName("Free") )
			{
				cardRef.cardAnimator.Play( "Card_Open_Skip" );
			}

			// Counted as opened at once, before the delayed summary insert below.
			openedCardsRefs.Add( cardRef );

		}

		yield return new WaitForSeconds(0.2f );

		// After a legendary pop the blocker stays on.
		if( !isLegendary && chestOpenRefs.blocker.activeInHierarchy )
		{
				SetEnableBlocker( false );
		}

		if( cardRef != null )
		{
			InsertCardToSummaryView( cardRef );
		}
	}
		


	/// <summary>
	/// Inserts the card to summary view.
	/// </summary>
	/// <param name="cardRef">Card reference.</param>
	private void InsertCardToSummaryView( rChestOpenCard cardRef )
	{
		// Hides the card's detail objects and stops its animator, so the small summary copy stays
		// still.
		for( int i = 0; i < cardRef.DescriptionInfoObjects.Length; ++i )
		{
			cardRef.DescriptionInfoObjects[i].SetActive( false );
			cardRef.cardAnimator.enabled = false;
		}

		cardRef.cardParticleObject.SetActive( false );

		cardRef.gameObject.transform.localScale = new Vector3( .3f, .3f, 1 );
		// Centres narrower rows: with 3 columns baseX is -120, giving x = -120, 0, 120; with 4
		// columns it is -180, giving -180, -60, 60, 180.
		baseX = -180f + ( 4 - maxCols ) * 60; 
		cardRef.gameObject.transform.parent = chestOpenRefs.cardsSummaryParent.transform;
		cardRef.gameObject.transform.localPosition = new Vector3( baseX + colIndex * deltaX, baseY - rowIndex * deltaY, 0 ); 

		colIndex++;
		colIndex %= maxCols;

		// When the first row fills, layout moves to the second row with as many columns as cards
		// remain. For example, with 5 cards, after the third the second row has 2 columns centred
		// at -60 and 60.
		if( openedCardsRefs.Count % maxCols == 0 && rowIndex == 0 )
		{
			rowIndex++;

			maxCols = chestOpenInstance.cardsCount - openedCardsRefs.Count;
		}

		// Hidden until ShowWonCards reveals it.
		cardRef.gameObject.SetActive( false );
		// The last card keeps input blocked and starts the summary.
		if( openedCardsRefs.Count == maxCards )
		{
			SetEnableBlocker( true );
			chestOpenRefs.CardsCounterAnimator.gameObject.SetActive(false);
			ShowAllCardsSummary();
		}
	}

	/// <summary>
	/// Sets the enable card type related objects.
	/// </summary>
	/// <param name="cardObj">Card object.</param>
	/// <param name="isResouceCard">If set to <c>true</c> is resouce card.</param>
	private void SetEnableCardTypeRelatedObjects( rChestOpenCard cardObj, bool isResouceCard )
	{
		// Resource-only objects and letter-card-only objects are always shown opposite to each
		// other.
		for( int i = 0; i < cardObj.ResouceCardRelatedObjects.Length; ++i )
		{
			cardObj.ResouceCardRelatedObjects[i].SetActive(isResouceCard);
		}

		for( int i = 0; i < cardObj.LetterCardRelatedObjects.Length; ++i )
		{
			cardObj.LetterCardRelatedObjects[i].SetActive(!isResouceCard);
		}
	}

	/// <summary>
	/// Changes the color of the particle.
	/// </summary>
	/// <param name="particle">Particle.</param>
	private void ChangeParticleColor( ref ParticleSystem particle )
	{
		// MainModule is a struct, but its setters write through to the particle system, so
		// assigning on this local copy takes effect.
		var main = particle.main;
		main.startColor = new ParticleSystem.MinMaxGradient(selectedColor);
	}

	 /// <summary>
 	/// Sets the remaining card count text.
 	/// </summary>
 	/// <param name="count">Count.</param>
	public void SetRemainingCardCountText( int count )
	{
		// Shows the given number on the remaining-cards counter.
		chestOpenRefs.CardsCountTxtLbl.text = "" + count;
	}

	/// <summary>
	/// Sets the enable blocker.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetEnableBlocker( bool enable )
	{
		// While active, the blocker stops input to the screen.
		chestOpenRefs.blocker.SetActive( enable );
	}

	/// <summary>
	/// Shows the all cards summary.
	/// </summary>
	public void ShowAllCardsSummary()
	{
		// Removes the last blast effect before the summary.
		if( blastParticleObject != null )
		{
			 GameObject.Destroy( blastParticleObject );
		}

		// The chest's animator is stopped, then a tween moves the chest up to local Y 330 over 0.5
		// s with an OutBack overshoot.
		chestOpenRefs.mainChestAnimator.enabled = false;

		gameAudioInstance.PlaySFX(kAudio.SFX.ChestOpenedSfx);

		chestOpenRefs.mainChestAnimator.gameObject.transform.DOLocalMoveY( 330, 0.5f, false ).SetEase(DG.Tweening.Ease.OutBack).OnComplete( delegate () 
			{

			} );

		chestOpenInstance.StartCoroutine( ShowWonCards() );
	}

	/// <summary>
	/// Shows the won cards.
	/// </summary>
	/// <returns>The won cards.</returns>
	private IEnumerator ShowWonCards()
	{
		// Cards appear 0.075 s apart; 6 cards finish about 0.65 s after the call.
		float delayTime = 0.075f;

		yield return new WaitForSeconds(.2f );

		chestOpenRefs.youGotTxt.DOFade(1f ,0.5f);
		for(int i = 0; i < openedCardsRefs.Count; i++ )
		{
			yield return new WaitForSeconds( delayTime );

			gameAudioInstance.PlaySFX(kAudio.SFX.CardTickSfx);

			openedCardsRefs[i].gameObject.SetActive( true );
			// Turns back on the animator that InsertCardToSummaryView stopped.
			openedCardsRefs[i].cardAnimator.enabled = true;
			openedCardsRefs[i].cardAnimator.Play( "Card_Summary" );
		}

		// Input returns only after every card has been revealed.
		SetEnableBlocker( false );
	}

	/// <summary>
	/// Sets the gather particle for legendary card.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetGatherParticleForLegendaryCard( bool enable )
	{
		// Acts on the most recently popped card, so PopCardOut must have run before this is
		// called.
		if( currentCardObjRef.legendaryGatherParticle != null )
		{
			currentCardObjRef.legendaryGatherParticle.SetActive( enable );
		}
	}

	/// <summary>
	/// Enables the blast particle for legendary card.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void EnableBlastParticleForLegendaryCard( bool enable )
	{
		if( currentCardObjRef.legendaryBlastParticle != null )
		{
			currentCardObjRef.legendaryBlastParticle.SetActive(enable);
		}
	}

	/// <summary>
	/// Enables the trailed spin particle for legendary card.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void EnableTrailedSpinParticleForLegendaryCard( bool enable )
	{
		if( currentCardObjRef.legendaryTrailParticle != null )
		{
			currentCardObjRef.legendaryTrailParticle.SetActive( enable );
		}
	}

	/// <summary>
	/// Legendaries the card trail completed.
	/// </summary>
	/// <param name="randomIndex">Random index.</param>
	public void LegendaryCardTrailCompleted( int randomIndex )
	{
		if(currentCardObjRef.legendaryTrailParticle != null )
		{
			// Restarts the chosen trail state from its beginning, even if it is already playing.
			currentCardObjRef.legendaryTrailParticle.GetComponent<Animator>().Play("Legendary_Trail_" + randomIndex, -1, 0f);
		}
	}

    /// <summary>
    /// Applies the langauge contants.
    /// </summary>
    private void ApplyLangaugeContants()
    {
        // Sets the fixed heading text for the summary.
        chestOpenRefs.youGotTxt.text = "You Got:";
    }
}
