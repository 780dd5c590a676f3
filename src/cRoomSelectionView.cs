/*
 * Runs the room-selection screen. It builds the view through the view stack, fills it with player,
 * room and chest data, and animates a horizontal room scroller and the chest widgets with DOTween
 * sequences. Open caches singletons, picks the focused room, measures card spacing, loads data and
 * starts the entry sequence. That sequence hands off to PlayInitRoomScrollerAnimation, whose last
 * callback releases the blocker and triggers starter-pack and chest logic. SnapScrollItems uses
 * Time.deltaTime, so it needs a per-frame caller: it rescales nearby cards, picks selectedIndex
 * and eases the panel. PlayExitAnimation reverses the entry, and Close kills the chest sequences
 * and destroys the view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;

/******************************/
/**** CLASS RoomSelectionView ****/
/*********************************/
public class cRoomSelectionView
{
	/// <summary>
	/// Index into roomGameObjects of the focused card; the panel rests at selectedIndex *
	/// -roomItemDistance, and PlayExitAnimation copies it back to the shared controller so the next
	/// Open returns to it.
	/// </summary>
	public int selectedIndex = 1;
	
	/// <summary>
	/// Upper clamp for the first-launch focus only; e.g. a max unlocked room ID of 9 gives index 8,
	/// which is clamped to 6.
	/// </summary>
	int maxRoomsIndex = 6; // decide the max index for now
	
	/// <summary>
	/// Component holding every widget of the view; null until Open assigns it, which
	/// isRoomRefExists reports.
	/// </summary>
	rRoomSelection refRoomSelctionRefs;
	
	/// <summary>
	/// While true, SnapScrollItems still picks an index and floats the card, but neither eases the
	/// panel nor plays the scroll sound.
	/// </summary>
	bool isDragging = false;	
	/// <summary>
	/// Per-card absolute world-x distances to the center, left and right markers, refilled on each
	/// SnapScrollItems pass and sized to the card count in Open.
	/// </summary>
	float[] distance;
	float[] distanceFromLeft;
	float[] distanceFromRight;
	int roomItemLength;
	/// <summary>
	/// Last index that played the scroll sound; Open sets it to selectedIndex so opening the screen
	/// makes no sound.
	/// </summary>
	int previousIndex = -1;
	/// <summary>
	/// Card spacing in anchored units between card 0 and card 1; e.g. spacing 400 puts index 2 at
	/// panel x -800.
	/// </summary>
	int roomItemDistance;
	/// <summary>
	/// World-x gap between the center marker and card 1 when the view opens; it is the falloff span
	/// for the card scale formula in SnapScrollItems.
	/// </summary>
	int distanceFromCenter;
	/// <summary>
	/// Set by EndDrag so the next SnapScrollItems pass refreshes button interactability once more.
	/// </summary>
	bool interactableUpdate;
	/// <summary>
	/// True while a button-driven glide coroutine runs; SnapScrollItems then only rescales cards
	/// and leaves selectedIndex and the panel alone.
	/// </summary>
	public bool isMoving;
	
	float moveAnimationDuration;
	float moveAnimationDelay;
	/// <summary>
	/// animPercentage and adjustmentPercentage split one move into an overshoot leg and a settle
	/// leg that add up to the full duration: 0.35 * 0.85 = 0.2975 s plus 0.35 * 0.15 = 0.0525 s.
	/// </summary>
	float animPercentage;
	float adjustmentPercentage;
	float adjustmentDistanceY;
	/// <summary>
	/// These defaults are captured before the entry tweens move anything, so the exit sequence can
	/// tween back to them.
	/// </summary>
	float playerDefaultPosY;
	float bottomElementsDefaultPosY;
	float freeChestDefaultX;
	float crownChestDefaultX;
	float videoDefaultScale;
	
	/// <summary>
	/// Card currently reparented for the entry or exit animation and afterwards the card that
	/// floats; PlayRoomFloatingAnimation compares against it to detect a focus change.
	/// </summary>
	GameObject selectedRoomForAnim = null;
	float selectedRoomDefaultPosY;
	/// <summary>
	/// Horizontal offset the neighbouring cards slide in from and out to.
	/// </summary>
	float roomCardDefaultSpaceX;
	Vector3 leftCardDefaultPosition;
	Vector3 rightCardDefaultPosition;
	Sequence roomFloatingSeq;
	/// <summary>
	/// Lock animator of the last focused locked room, disabled when another locked room takes
	/// focus.
	/// </summary>
	Animator roomLockAnimator = null;
	/// <summary>
	/// Chest jump and shine sequences; the Play methods kill and replace them, and Close kills
	/// them.
	/// </summary>
	Sequence crownChestJumpSeq = null;
	Sequence crownChestShineSeq = null;
	Sequence freeChestJumpSeq = null;
	Sequence freeChestShineSeq = null;
	
	GameObject roomSelection;
	cChest chestInstance;
	cGameAudio gameAudioInstance;
	cTutorial tutorialInstance;
	cRoomSelection roomSelectionInstance;

	/// <summary>
	/// Shows the name, hides startSetting and stores CanvasName = 1, which Open checks to keep
	/// startSetting hidden on later opens.
	/// </summary>
	public void PlayerName(string name)
	{
		refRoomSelctionRefs.playerName.text = name;
		refRoomSelctionRefs.startSetting.SetActive( false );		
		Singleton<cMasterPrefs>.Instance.CanvasName = 1;
	}
	
	public void ErrorName(string error)
	{
		refRoomSelctionRefs.error.text = error;
	}
	
	public void Open()
	{
		// Singletons are cached first because every later step in Open reads them.
		chestInstance = Singleton<cChest>.Instance;
		gameAudioInstance = Singleton<cGameAudio>.Instance;
		roomSelectionInstance = Singleton<cRoomSelection>.Instance;

		Singleton<cMainHud>.Instance.ActiveMainHud(true);
		tutorialInstance = Singleton<cTutorial>.Instance;
		
		// Starts from the shared controller's stored index so that returning to the screen keeps
		// the previous focus.
		selectedIndex = roomSelectionInstance.selectedIndex;
		// on first launch focus the highest unlocked room
		if(roomSelectionInstance.isFirstLaunch)
		{
			// The highest unlocked room ID minus one becomes the card index; e.g. ID 4 focuses
			// card 3.
			selectedIndex = Singleton<cMarket>.Instance.GetMaxUnlockedRoomID() - 1;
			
			if(selectedIndex > maxRoomsIndex) {
				selectedIndex = maxRoomsIndex;
			}
			// Clearing the flag means later opens use the stored index instead.
			roomSelectionInstance.isFirstLaunch = false;
		}
		
		gameAudioInstance.FadeMusic( 1.0f );
		gameAudioInstance.PlayMusic( kAudio.BackgroundMusic.backgroundMusic );

		Singleton<cLevelProgression>.Instance.CheckForLevelUp();

		// QuitConfirmation is passed to the view stack as this view's callback; the widget
		// references are read from the created object right after.
		roomSelection = Singleton<cViewStack>.Instance.CreateView("RoomSelection", QuitConfirmation, ViewScreenType.FullScreenMenu, Layer.Lower,false);
		refRoomSelctionRefs = roomSelection.GetComponent<rRoomSelection>();
		
		// Arrays are sized by card count; at least two cards are needed because the spacing below
		// reads cards 0 and 1.
		roomItemLength = refRoomSelctionRefs.roomGameObjects.Length;
		
		distance = new float[roomItemLength];
		distanceFromLeft = new float[roomItemLength];
		distanceFromRight = new float[roomItemLength];
		previousIndex = selectedIndex;
		
		roomItemDistance = (int)Mathf.Abs( refRoomSelctionRefs.roomGameObjects[1].GetComponent<RectTransform>().anchoredPosition.x - refRoomSelctionRefs.roomGameObjects[0].GetComponent<RectTransform>().anchoredPosition.x );
		distanceFromCenter = (int)Mathf.Abs( refRoomSelctionRefs.center.transform.position.x - refRoomSelctionRefs.roomGameObjects[1].transform.position.x );
		// Places the panel on the focused card at once, with no easing; e.g. index 3 with spacing
		// 400 gives x -1200.
		refRoomSelctionRefs.panel.anchoredPosition = new Vector2( selectedIndex * -roomItemDistance, refRoomSelctionRefs.panel.anchoredPosition.y );

		// Order matters: data is loaded before the animation, LoadRoomsData sets the roomId values
		// CheckForLockAnimation reads later, and InitDefaultValuesForAnim must capture resting
		// positions before PlayInitialAnimations moves them.
		LoadPlayerData();
		LoadRoomsData();
		ApplyVictoryChestLevelSprites();
		InitDefaultValuesForAnim();
		SetAdsObject();
		PlayInitialAnimations();
		
		if( Singleton<cMasterPrefs>.Instance.CanvasName == 1 )
		{
			refRoomSelctionRefs.startSetting.SetActive( false );
		}
		
		// Runs last, so these fixed labels replace whatever text the prefab carried.
		ApplyLangaugeContants();
	}
	
	/// <summary>
	/// Applies sprites to a fixed four victory-chest slots, taking each slot's chest model and its
	/// type and level from the chest controller; victoryChestRefs needs at least four entries.
	/// </summary>
	private void ApplyVictoryChestLevelSprites()
	{
		for( int i = 0; i < 4; i++ )
		{
			mChest focusedVictoryChest = chestInstance.GetVictoryChestAtIndex(i);
			chestInstance.ApplyChestLevelSprites(refRoomSelctionRefs.victoryChestRefs[i], chestInstance.GetChestsTypeObject(focusedVictoryChest.Type, focusedVictoryChest.Level));
		}
	}
	
	/// <summary>
	/// Sets the shared timings and records resting positions and the video scale; it must run
	/// before any entry tween touches these objects, or the exit would return them to mid-animation
	/// values.
	/// </summary>
	private void InitDefaultValuesForAnim()
	{
		moveAnimationDuration = 0.35f; 
		moveAnimationDelay = 1.0f;

		animPercentage = 0.85f;
		adjustmentPercentage = 0.15f;		
		adjustmentDistanceY = 20.0f;
		
		playerDefaultPosY = refRoomSelctionRefs.Player.transform.localPosition.y;
		bottomElementsDefaultPosY = refRoomSelctionRefs.bottonElements.transform.localPosition.y;
		
		freeChestDefaultX = refRoomSelctionRefs.freeChestBtnBg.transform.localPosition.x;
		crownChestDefaultX = refRoomSelctionRefs.crownChestBtnBg.transform.localPosition.x;	
		
		videoDefaultScale = refRoomSelctionRefs.video.transform.localScale.x;
		
		roomCardDefaultSpaceX = 750.0f;
		leftCardDefaultPosition = Vector3.zero;
		rightCardDefaultPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Shows exactly one of the two ad objects, depending on whether a rewarded ad is available
	/// right now.
	/// </summary>
	public void SetAdsObject()
	{
		if( Singleton<cAds>.Instance.IsRewardedAdAvailable() )
		{
			refRoomSelctionRefs.adsAvailableObject.SetActive( true );
			refRoomSelctionRefs.adsNotAvailableObject.SetActive( false );
		}
		else
		{
			refRoomSelctionRefs.adsAvailableObject.SetActive( false );
			refRoomSelctionRefs.adsNotAvailableObject.SetActive( true );
		}
	}
	
	public void SetFacebookData()
	{		
	}
	
	/// <summary>
	/// Blocks input and stages the focused card, then runs the entry sequence. After a 1 s wait the
	/// chests hop, the player and bottom bar overshoot then settle, the scroller animation starts,
	/// the chest buttons slide in, three widgets scale to 0.5, and after 3 s the video clip plays.
	/// </summary>
	public void PlayInitialAnimations()
	{
		roomSelectionInstance.SetBlockerActive( true );
		
		selectedRoomForAnim = refRoomSelctionRefs.roomGameObjects[selectedIndex];
		// A near-instant move to y -5 matches the low point of the floating loop and the y
		// restored at the end of the entry.
		selectedRoomForAnim.transform.DOLocalMoveY(-5.0f, 0.001f, false).Play();
		// changing parent of selected room for showing on top
		refRoomSelctionRefs.byDefaultRoomParent.localPosition = selectedRoomForAnim.transform.localPosition;
		selectedRoomForAnim.transform.SetParent( refRoomSelctionRefs.byDefaultRoomParent );
		// The card is zeroed inside the helper parent and scaled to zero so the scroller animation
		// can grow it from nothing.
		selectedRoomForAnim.transform.localPosition = Vector3.zero;
		selectedRoomForAnim.transform.localScale = Vector3.zero;
		
		// Fire particles stay off while the card is hidden; the scroller animation turns them back
		// on.
		SetEnableFireParticles(false);
		
		// Neighbouring cards are hidden here so PlayInitRoomScrollerAnimation can slide them in
		// from outside.
		if( selectedIndex > 0 )
		{
			refRoomSelctionRefs.roomGameObjects[selectedIndex-1].SetActive( false );
		}

		if( selectedIndex + 1 < refRoomSelctionRefs.roomGameObjects.Length )
		{
			refRoomSelctionRefs.roomGameObjects[selectedIndex+1].SetActive( false );
		}
		
		Sequence initialAnimationSeq = DOTween.Sequence();
		initialAnimationSeq.AppendInterval( moveAnimationDelay ).AppendCallback( 
		() => {
			for(int i = 0 ; i < refRoomSelctionRefs.chestObjects.Length ; i++)
			{
				// Chests hop in turn 0.07 s apart (0.35 * 0.2 * i), each rising 60 units.
				PlayOpenExitAnimationOnChest( refRoomSelctionRefs.chestObjects[i], moveAnimationDuration*0.2f*i ,60.0f );
			}
		})
		.Append( 
			refRoomSelctionRefs.Player.transform.DOLocalMoveY( 0.0f - adjustmentDistanceY, moveAnimationDuration*animPercentage, false )
			.SetEase( Ease.OutBack ) 
		)
		.Join( 
			refRoomSelctionRefs.bottonElements.transform.DOLocalMoveY( (-193.0f) + adjustmentDistanceY , moveAnimationDuration*animPercentage, false )
			.SetEase( Ease.OutBack ) 
		)
		.Append( 
			refRoomSelctionRefs.Player.transform.DOLocalMoveY( 0.0f, moveAnimationDuration*adjustmentPercentage, false )
			.SetEase( Ease.OutBack ) 
		)
		.Join( 
			refRoomSelctionRefs.bottonElements.transform.DOLocalMoveY( (-193.0f), moveAnimationDuration*adjustmentPercentage, false )
			.SetEase( Ease.OutBack ) 
		)
		.AppendCallback( PlayInitRoomScrollerAnimation )
		.Append(
			refRoomSelctionRefs.freeChestBtnBg.transform.DOLocalMoveX( ( -125.0f ), moveAnimationDuration*animPercentage, false )
			.SetEase( Ease.OutBack ) 
		)
		.Join(
			refRoomSelctionRefs.freeChestIcon.DOLocalMoveX( ( -125.0f ), moveAnimationDuration*animPercentage, false )
			.SetEase( Ease.OutBack ) 
		)
		.Join(
			refRoomSelctionRefs.crownChestBtnBg.transform.DOLocalMoveX( ( 122.0f ), moveAnimationDuration*animPercentage, false )
			.SetDelay(moveAnimationDuration*0.3f)
			.SetEase( Ease.OutBack, 1.1f ) 
		)
		.Append(
			refRoomSelctionRefs.crownChestIcon.DOScale( 0.5f, moveAnimationDuration*animPercentage )
			.SetEase( Ease.OutBack ) 
		)
		.Append(
			refRoomSelctionRefs.video.transform.DOScale( 0.5f, moveAnimationDuration*animPercentage )
			.SetDelay(moveAnimationDuration*1f)
			.SetEase( Ease.OutBack ) 
		)
		.Append(
			refRoomSelctionRefs.feedBackObject.transform.DOScale( 0.5f, moveAnimationDuration*animPercentage )
			.SetDelay(moveAnimationDuration*1f)
			.SetEase( Ease.OutBack ) 
		)
		.AppendInterval( 3 )
		.AppendCallback(
			() => {
				// The clip plays only when the video object carries a legacy Animation component.
				Animation videoAnim = refRoomSelctionRefs.video.gameObject.GetComponent<Animation>();
				if( videoAnim != null )
				{
					videoAnim.Play(videoAnim.clip.name);
				}
			}
		)
		.Play();
	}

	// initial room selection scroller animation
	void PlayInitRoomScrollerAnimation()
	{
		// Grabs the neighbours of the focused card, when they exist. In one callback it re-enables
		// each at scale 0.8, records its resting x, shifts it 750 units outward and tweens it
		// back: the left card after 0.175 s, the right after 0.28 s. Meanwhile the helper parent
		// scales to 1 and the card grows to full size over 0.231 s after a 0.1155 s delay.
		GameObject leftRoomCardObject = null;
		GameObject rightRoomCardObject = null;
			
		if( selectedIndex > 0 )
		{
			leftRoomCardObject = refRoomSelctionRefs.roomGameObjects[selectedIndex-1];
		}
		
		if( selectedIndex + 1 < refRoomSelctionRefs.roomGameObjects.Length )
		{
			rightRoomCardObject = refRoomSelctionRefs.roomGameObjects[selectedIndex+1];
		}
		
		Sequence initRoomScrollerAnimationSeq = DOTween.Sequence();
		initRoomScrollerAnimationSeq.AppendCallback( 
		() => {
			if( leftRoomCardObject != null )
			{
				leftRoomCardObject.SetActive( true );
				leftRoomCardObject.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );
				// The resting position is read before the offset is applied, so the tween returns
				// the card to exactly where the layout had it.
				leftCardDefaultPosition = leftRoomCardObject.transform.localPosition;
				leftRoomCardObject.transform.localPosition = new Vector3(leftCardDefaultPosition.x-roomCardDefaultSpaceX, leftCardDefaultPosition.y, leftCardDefaultPosition.z);
				leftRoomCardObject.transform.DOLocalMoveX(leftCardDefaultPosition.x, moveAnimationDuration, false)
				.SetDelay(moveAnimationDuration*0.5f)
				.SetEase( Ease.OutBack )
				.Play();
			}
			
			if( rightRoomCardObject != null )
			{
				rightRoomCardObject.SetActive( true );
				rightRoomCardObject.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );
				rightCardDefaultPosition = rightRoomCardObject.transform.localPosition;
				rightRoomCardObject.transform.localPosition = new Vector3(rightCardDefaultPosition.x+roomCardDefaultSpaceX, rightCardDefaultPosition.y, rightCardDefaultPosition.z);
				rightRoomCardObject.transform.DOLocalMoveX(rightCardDefaultPosition.x, moveAnimationDuration, false)
				.SetDelay(moveAnimationDuration*0.8f)
				.SetEase( Ease.OutBack )
				.Play();
			}
		})
		.Append(
			refRoomSelctionRefs.byDefaultRoomParent.transform.DOScale( 1.0f, moveAnimationDuration*1f )
			.SetEase( Ease.OutBack ) 
		)
		.Join(
			selectedRoomForAnim.transform.DOScale(1.0f, moveAnimationDuration*0.66f)
			.SetDelay(moveAnimationDuration*0.33f)
		)
		.AppendCallback(
			() => {
				// sets room selection to its default parent
				SetEnableFireParticles(true);
				// Moves the card to the helper's own parent at the helper's x and the float
				// baseline y -5; this puts it back where it was when Open staged it, as long as
				// the helper and the card share that parent.
				selectedRoomForAnim.transform.SetParent( refRoomSelctionRefs.byDefaultRoomParent.parent );
				selectedRoomForAnim.transform.localPosition = new Vector3(refRoomSelctionRefs.byDefaultRoomParent.localPosition.x, -5.0f, refRoomSelctionRefs.byDefaultRoomParent.localPosition.z);
				selectedRoomForAnim.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				
				// Input stays blocked through the whole entry and is released only here, after
				// which the starter pack, victory chest (skipped in tutorial) and pending chest
				// cards are processed.
				roomSelectionInstance.SetOpenAnimationDone( true );
				roomSelectionInstance.SetBlockerActive( false );
				Singleton<cStarterPack>.Instance.AddNewStarterPack();
				if(!Singleton<cTutorial>.Instance.isTutorialMode)
					roomSelectionInstance.AddNewVictoryChest();
				// Check if any chest is left to be added in add chected mode
				Singleton<cChest>.Instance.AddPendingChestsCards();
			}
		)
		.Play();
	}
	
	/// <summary>
	/// Skipped entirely in tutorial mode. At most one announcement opens per call, and the starter
	/// pack wins over rate-us: the blocker is held for half a second, then the shop is opened and
	/// the pack is marked as force-opened.
	/// </summary>
	public IEnumerator OpenAnnoucementsForcefully()
	{
		if(tutorialInstance.isTutorialMode)
			yield break;
		if( Singleton<cStarterPack>.Instance.ShouldOpenMarketForPack() )
		{
			roomSelectionInstance.SetBlockerActive( true );
			yield return new WaitForSeconds(0.5f);
			roomSelectionInstance.SetBlockerActive( false );
			Singleton<cMainHud>.Instance.SelectShopButton(MarketType.None);
			Singleton<cStarterPack>.Instance.SetMarketForceOpened();
		}
		else if(!Singleton<cRateUs>.Instance.RateUsCompleted)
		{
			Singleton<cRateUs>.Instance.CheckAndOpenRateUs();
		}
	}
	
	/// <summary>
	/// Reverses the scroller entry. The neighbours slide 750 units outward with InBack, and the
	/// helper parent scales to 2 after 0.07 s while the card image, prize and entry-fee texts fade
	/// out over 0.28 s. roomList and roomGameObjects are assumed to share the same order.
	/// </summary>
	void PlayExitRoomScrollerAnimation()
	{
		GameObject leftRoomCardObject = null;
		GameObject rightRoomCardObject = null;
		
		rRoomInfo roomInfo = refRoomSelctionRefs.roomList[selectedIndex];
		Image image = roomInfo.gameObject.GetComponent<Image>();
		
		SetEnableFireParticles(false);
		
		if( selectedIndex > 0 )
		{
			leftRoomCardObject = refRoomSelctionRefs.roomGameObjects[selectedIndex-1];
		}
		
		if( selectedIndex + 1 < refRoomSelctionRefs.roomGameObjects.Length )
		{
			rightRoomCardObject = refRoomSelctionRefs.roomGameObjects[selectedIndex+1];
		}
		
		Sequence exitRoomScrollerAnimationSeq = DOTween.Sequence();
		exitRoomScrollerAnimationSeq.AppendCallback( 
		() => {
			if( leftRoomCardObject != null )
			{
				leftRoomCardObject.SetActive( true );
				leftRoomCardObject.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );
				// The current position is recorded as the starting point, and the card moves 750
				// units left of it.
				leftCardDefaultPosition = leftRoomCardObject.transform.localPosition;
				leftRoomCardObject.transform.DOLocalMoveX(leftCardDefaultPosition.x-roomCardDefaultSpaceX, moveAnimationDuration, false)
				.SetDelay(moveAnimationDuration*0.0f)
				.SetEase( Ease.InBack )
				.Play();
			}
			
			if( rightRoomCardObject != null )
			{
				rightRoomCardObject.SetActive( true );
				rightRoomCardObject.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );
				rightCardDefaultPosition = rightRoomCardObject.transform.localPosition;
				rightRoomCardObject.transform.DOLocalMoveX(rightCardDefaultPosition.x+roomCardDefaultSpaceX, moveAnimationDuration, false)
				.SetDelay(moveAnimationDuration*0.0f)
				.SetEase( Ease.InBack )
				.Play();
			}
		})
		.Append(
			refRoomSelctionRefs.byDefaultRoomParent.transform.DOScale( 2.0f, moveAnimationDuration*1 )
			.SetDelay(moveAnimationDuration*0.2f)
			.SetEase( Ease.InBack ) 
		)
		.Join(
			image.DOFade(0.0f, moveAnimationDuration*0.8f)
			.SetDelay(moveAnimationDuration*0.0f)
		)
		.Join(
			roomInfo.prize.DOFade(0.0f, moveAnimationDuration*0.8f)
			.SetDelay(moveAnimationDuration*0.0f)
		)
		.Join(
			roomInfo.entryFees.DOFade(0.0f, moveAnimationDuration*0.8f)
			.SetDelay(moveAnimationDuration*0.0f)
		)
		.Play();
	}
	
	/// <summary>
	/// After one second it advances the tutorial when in tutorial mode, releases the blocker, then
	/// starts the announcement check on the controller, which hosts the coroutines because this
	/// class is not a MonoBehaviour.
	/// </summary>
	public IEnumerator EnableBlockerAfterAddingVictoryChest()
	{
		yield return new WaitForSeconds(1f);
		if(tutorialInstance.isTutorialMode)
			tutorialInstance.ExecuteTutorialNextStep();
		roomSelectionInstance.SetBlockerActive( false );
		roomSelectionInstance.StartCoroutine(OpenAnnoucementsForcefully());
	}
	
	/// <summary>
	/// Kills any tweens already on the chest so two sequences don't fight over it. The chest then
	/// hops jumpHeightY up over 0.35 s while tilting, drops back over 0.245 s while tilting the
	/// same amount back (net rotation zero), squashes to 0.9 x 0.8 after 0.035 s and settles at
	/// 0.85 after 0.21 s.
	/// </summary>
	void PlayOpenExitAnimationOnChest( Transform chestTransform, float delay,float jumpHeightY )
	{
		if( DOTween.IsTweening(chestTransform) )
		{
			DOTween.Kill(chestTransform);
		}

		float rotationAngle = 8.0f;
		// Random.Range(1,10) on ints yields 1 to 9, so values 6 to 9 (four of nine) tilt the other
		// way.
		if( UnityEngine.Random.Range(1,10) > 5 )
			rotationAngle = -8.0f;

		Sequence exitOpenAnimationOnChestSeq = DOTween.Sequence();
		Vector3 defaultPos = chestTransform.localPosition;
		float localPosY = defaultPos.y;
		exitOpenAnimationOnChestSeq.AppendInterval( delay )
		.Append( 
			chestTransform.DOLocalMoveY( defaultPos.y+jumpHeightY, moveAnimationDuration*1.0f, false )
			.SetEase( Ease.OutBack )
		)
		.Join( 
			chestTransform.DOLocalRotate( new Vector3(0.0f, 0.0f, rotationAngle), moveAnimationDuration*1.0f, RotateMode.LocalAxisAdd)
			.SetEase( Ease.OutBack )
		)
		.Append( 
			chestTransform.DOLocalMoveY( localPosY, moveAnimationDuration*0.7f, false )
			.SetEase( Ease.OutBack )
		)
		.Join( 
			chestTransform.DOLocalRotate( new Vector3(0.0f, 0.0f, -rotationAngle), moveAnimationDuration*0.7f, RotateMode.LocalAxisAdd)
			.SetEase( Ease.OutBack )
		)
		.Join(
			chestTransform.DOScale( new Vector3(0.9f,0.8f,1f), moveAnimationDuration*0.5f )
			.SetDelay(moveAnimationDuration*0.1f)
		)
		.Join(
			chestTransform.DOScale( new Vector3(0.85f,0.85f,1f), moveAnimationDuration*0.5f )
			.SetEase( Ease.OutBack ) 
			.SetDelay(moveAnimationDuration*0.6f)
		)
		.Play();
	}
	
	/// <summary>
	/// Appends to the sequence the caller passes in, so a fresh sequence is required. The shine is
	/// reset to y -84, full scale and alpha 0, then sweeps to y 84 over 1.5 s while fading to 0.5
	/// alpha by 1.2 s and out by 3.0 s. Finally it collapses its x scale over 1.5 s.
	/// </summary>
	void PlayShineAnimationOnChest( ref Sequence shineSeq, ref Transform shineTransform )
	{
		shineTransform.localPosition = new Vector3( 0.0f, -84.0f, 0.0f );
		shineTransform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		float delay = 0.0f;
		Image shineImage = shineTransform.gameObject.GetComponent<Image>();
		shineImage.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		shineSeq.AppendInterval(delay)
		.Append(
			shineTransform.DOLocalMoveY(84.0f,1.5f)
			.SetEase(Ease.Linear)
		)
		.Join(
			shineImage.DOFade(0.5f, 1.2f)
			.SetEase(Ease.Linear)
		)
		.Join(
			shineImage.DOFade(0.0f, 1.8f)
			.SetDelay(1.2f)
			.SetEase( Ease.Linear )
		)
		.Append(
			shineTransform.DOScaleX(0f,1.5f)
			.SetEase( Ease.Linear ) 
		)
		.SetAutoKill(true)
		.Play();
	}
	
	/// <summary>
	/// Replaces any running shine and jump sequences. After 1.5 s the first free chest and its
	/// button play their animations, and one second later the second chest pops only when more than
	/// one free chest is unlocked.
	/// </summary>
	public void PlayFreeChestJumpAnimation()
	{	
		if( freeChestShineSeq != null )
		{
			freeChestShineSeq.Kill(false);
			freeChestShineSeq = null;
		}
		freeChestShineSeq = DOTween.Sequence();
		
		PlayShineAnimationOnChest(ref freeChestShineSeq, ref refRoomSelctionRefs.freeChestShineTransform);
		
		float delay = 1.5f;
		if( freeChestJumpSeq != null )
		{
			freeChestJumpSeq.Kill(false);
			freeChestJumpSeq = null;
		}
		freeChestJumpSeq = DOTween.Sequence();
		
		freeChestJumpSeq.AppendInterval(delay)
		.AppendCallback(
		() => {
			refRoomSelctionRefs.freeChestAnim1.Play("Chest_Popping");
			refRoomSelctionRefs.freeChestBtnAnim.Play("ChestBtnAnim");
		})
		.AppendInterval(1.0f)
		.AppendCallback(
		() => {
			if (roomSelectionInstance.totalUnlockedFreeChest > 1) { 
				refRoomSelctionRefs.freeChestAnim2.Play("Chest_Popping");
			}
		})
		.SetAutoKill(true)
		.Play();
	}
	
	/// <summary>
	/// Same flow as the free chest, with a single chest and no second pop.
	/// </summary>
	public void PlayCrownChestJumpAnimation()
	{
		if( crownChestShineSeq != null )
		{
			crownChestShineSeq.Kill(false);
			crownChestShineSeq = null;
		}
		crownChestShineSeq = DOTween.Sequence();
		
		PlayShineAnimationOnChest(ref crownChestShineSeq, ref refRoomSelctionRefs.crownChestShineTransform);
		
		float delay = 1.50f;
		if( crownChestJumpSeq != null )
		{
			crownChestJumpSeq.Kill(false);
		}
		
		crownChestJumpSeq = DOTween.Sequence();
		crownChestJumpSeq.AppendInterval(delay)
		.AppendCallback(
		() => {
			refRoomSelctionRefs.crownChestAnim.Play("Chest_Popping");
			refRoomSelctionRefs.crownChestBtnAnim.Play("ChestBtnAnim");
		})
		.SetAutoKill(true)
		.Play();
	}
	
	public void PlayOpenVictoryChestAnimation( int index )
	{
		// Plays only while the slot's label reads "OPEN", which SetChestStateText writes for
		// ChestState.Open; index here is the UI slot directly, with no offset subtracted.
		if( refRoomSelctionRefs.chestStateTxts[index].text == "OPEN" )
		{
			refRoomSelctionRefs.chestOpenAnimator[index].Play("Chest_Popping");
		}
	}
	
	public void StopReadyToOpenChestAnimation( int index )
	{
		Transform chestTransform = refRoomSelctionRefs.chestObjects[index];
		if( DOTween.IsTweening(chestTransform) )
		{
			// Passing true completes the tweens, so the chest snaps to their end values rather
			// than freezing mid-hop.
			DOTween.Kill(chestTransform, true);
		}
	}

	/// <summary>
	/// Fills the header from the player model and resets the crown bar to empty until
	/// SetCrownChestBarValue sets it; the picture is replaced only when one is present, so the
	/// prefab texture stays otherwise.
	/// </summary>
	public void LoadPlayerData()
	{
		mPlayer player = Singleton<cPlayer>.Instance.player;
		
		refRoomSelctionRefs.playerName.text = player.Name;
		refRoomSelctionRefs.level.text = player.Level.ToString();
		refRoomSelctionRefs.crownChestSlider.fillAmount = 0.0f;
		refRoomSelctionRefs.trophiesTxt.text = ""+player.Trophies;
		
		if(player.Picture != null)
			refRoomSelctionRefs.playerPicture.texture = player.Picture;
	}

	/// <summary>
	/// Pairs the i-th card with the i-th economy room, so RoomList must be at least as long as
	/// roomList. roomId is stored for CheckForLockAnimation, and an entry fee of -1 selects fixed
	/// prize text and kGame.kAllInRoomEntryFees.
	/// </summary>
	void LoadRoomsData()
	{
		int roomIndex = 0;
		foreach( rRoomInfo roomInfo in refRoomSelctionRefs.roomList )
		{
			mRoom room = Singleton<cEconomyReader>.Instance.RoomList[roomIndex];
			
			roomInfo.roomId = roomIndex;
			if(room.EntryFee != -1) {
			roomInfo.prize.text = room.Prize.ToString();
			roomInfo.entryFees.text = room.EntryFee.ToString();
			} else {
				roomInfo.prize.text = (Singleton<cPlayer>.Instance.GetCoins() * 2).ToString();
				roomInfo.prize.text = "Double Your Coins";
				roomInfo.prize.alignment = TextAnchor.MiddleCenter;
				roomInfo.entryFees.text=kGame.kAllInRoomEntryFees.ToString();
			}
			// Unlocked rooms show the trophy win and loss amounts; locked ones show the trophy
			// requirement and get a non-interactable button.
			if( isRoomUnLocked(room.TrophiesRequired) )
			{
				roomInfo.locked.SetActive( false );
				roomInfo.unlocked.SetActive( true );
				roomInfo.trophiesWinText.text = "+"+ room.TrophiesWon; 
				roomInfo.trophiesloseText.text = "-"+ room.TrophiesLost; 
				roomInfo.gameObject.GetComponent<Button>().interactable = true;
			}
			else
			{
				roomInfo.locked.SetActive( true );
				roomInfo.unlocked.SetActive( false );
				roomInfo.trophiesUnlock.text = room.TrophiesRequired.ToString();
				roomInfo.gameObject.GetComponent<Button>().interactable = false;
			}
			roomIndex++;
		}
	}
	
	/// <summary>
	/// Inclusive comparison; e.g. 400 trophies unlocks a room that requires 400.
	/// </summary>
	bool isRoomUnLocked( int trophiesRequired )
	{
		return Singleton<cPlayer>.Instance.GetPlayerTrophies() >= trophiesRequired;
	}
	
	/// <summary>
	/// Rescales the focused card and its two neighbours from their distance to the center marker,
	/// then, unless a glide is running, picks the focused card and eases the panel toward it.
	/// </summary>
	public void SnapScrollItems()
	{
		for( int i = 0; i < roomItemLength; ++i )
		{
			Transform roomTransform = refRoomSelctionRefs.roomGameObjects[i].transform;
			distance[i] = Mathf.Abs( refRoomSelctionRefs.center.transform.position.x - roomTransform.position.x );
			distanceFromLeft[i] = Mathf.Abs( refRoomSelctionRefs.left.transform.position.x - roomTransform.position.x );
			distanceFromRight[i] =  Mathf.Abs( refRoomSelctionRefs.right.transform.position.x - roomTransform.position.x );
			
			// Scale the selected room
			if( i <= selectedIndex + 1 && i >= selectedIndex - 1 )
			{
				// Scale is 0.8 + 0.2 * (1 - d / distanceFromCenter); e.g. with a span of 300, d =
				// 0 gives 1.0, d = 150 gives 0.9, d = 300 gives 0.8 and d = 600 gives 0.6.
				float scaleFactor = ((distanceFromCenter - distance[i]) / (float)distanceFromCenter * 0.2f) + 0.8f;								
				roomTransform.localScale = new Vector3(scaleFactor,scaleFactor,1.0f);
			}
		}
		
		// During a button glide the coroutine owns the panel and selectedIndex, so only the
		// scaling above runs.
		if( isMoving )
		{
			return;
		}
		
		float minDistance = Mathf.Min(distance);
		float minDistanceFromRight = Mathf.Min(distanceFromRight);
		float minDistanceFromLeft = Mathf.Min(distanceFromLeft);

		// SCROLLING BETWEEN TWO ROOMS
		if( refRoomSelctionRefs.scrollRect.velocity.x > 0.0f )
		{
			for( int i = 0; i < roomItemLength; ++i )
			{
				if( minDistanceFromLeft == distanceFromLeft[i] )
				{
					selectedIndex = i;
				}
			}	
		}
		else if( refRoomSelctionRefs.scrollRect.velocity.x < 0.0f )
		{
			for( int i = 0; i < roomItemLength; ++i )
			{
				if( minDistanceFromRight == distanceFromRight[i] )
				{
					selectedIndex = i;
				}
			}		
		}
		else // SCROLLING AFTER VELOCITY REDUCES
		{
			for( int i = 0; i < roomItemLength; ++i )
			{
				if( minDistance == distance[i] )
				{
					selectedIndex = i;
				}
			}
		}
		
		// Called on every pass; it returns early unless the focused card changed.
		PlayRoomFloatingAnimation();
		
		if( !isDragging )
		{
			// The sound plays once per change of focus, not on every pass.
			if( selectedIndex != previousIndex )
			{
				previousIndex = selectedIndex;				
				gameAudioInstance.PlaySFX( kAudio.SFX.SideScroll );
			}
			LerpToNextItem( selectedIndex * -roomItemDistance , 6.0f );
			UpdateButtonInteractable();
		}
		
		// Gives one extra interactability refresh after a drag ends.
		if( interactableUpdate )
		{
			interactableUpdate = false;
			UpdateButtonInteractable();
		}
	}
	
	/// <summary>
	/// Moves the panel a fraction deltaTime * speedFactor of the remaining gap, with Mathf.Lerp
	/// clamping that fraction to 1; e.g. at 60 fps and speed 6 the panel moves a tenth of the gap,
	/// so x 0 toward -800 reaches -80.
	/// </summary>
	void LerpToNextItem( int position , float speedFactor )
	{
		float newX = Mathf.Lerp( refRoomSelctionRefs.panel.anchoredPosition.x , position , Time.deltaTime*speedFactor );
		
		Vector3 newPosition = new Vector2( newX , refRoomSelctionRefs.panel.anchoredPosition.y );
		refRoomSelctionRefs.panel.anchoredPosition = newPosition;
	}

	/// <summary>
	/// Steps focus one card right and hands the panel to the glide coroutine; the caller must make
	/// sure a next card exists, because later reads index the card arrays with it.
	/// </summary>
	public void MoveToNextItem()
	{
		isMoving = true;
		selectedIndex++;
		roomSelectionInstance.StartCoroutine( MoveToNextItemCoroutine( selectedIndex * -roomItemDistance ) );
	}
	
	/// <summary>
	/// Lerps at speed 10 on each wait until the panel is within 10 units of the target; e.g. target
	/// -800 stops once x is between -810 and -790. Clearing isMoving then lets SnapScrollItems
	/// close the remaining gap at speed 6.
	/// </summary>
	public IEnumerator MoveToNextItemCoroutine( int position )
	{
		while( refRoomSelctionRefs.panel.anchoredPosition.x > position+10 ||  refRoomSelctionRefs.panel.anchoredPosition.x < position-10 )
		{
			yield return new WaitForSeconds(0.01f);
			LerpToNextItem( position , 10.0f );
		}
		
		isMoving = false;
	}
	
	/// <summary>
	/// Mirror of MoveToNextItem; the caller must make sure a previous card exists.
	/// </summary>
	public void MoveToPreviousItem()
	{
		isMoving = true;
		selectedIndex--;
		roomSelectionInstance.StartCoroutine( MoveToNextItemCoroutine( selectedIndex * -roomItemDistance ) );
	}
	
	/// <summary>
	/// Only the focused card's button is interactive, and only if its room is unlocked; all others
	/// are turned off.
	/// </summary>
	public void UpdateButtonInteractable()
	{
		for( int i = 0; i < roomItemLength; ++i )
		{
			mRoom room = Singleton<cEconomyReader>.Instance.RoomList[i];
			
			if( i == selectedIndex && isRoomUnLocked(room.TrophiesRequired) )
			{
				refRoomSelctionRefs.roomList[i].roomButton.interactable = true;
			}
			else
			{
				refRoomSelctionRefs.roomList[i].roomButton.interactable = false;
			}
		}
	}

	public void StartDrag()
	{
		isDragging = true;
	}
	
	public void EndDrag()
	{
		isDragging = false;
		interactableUpdate = true;
	}
	
	/// <summary>
	/// Hides the HUD, blocks input, stops the float and stores the index on the controller, then
	/// stages the focused card in the helper parent as the entry did. The sequence returns the
	/// video, chest buttons and crown icon, then starts the scroller and chest exits and moves the
	/// player and bottom bar back.
	/// </summary>
	public void PlayExitAnimation()
	{
		Singleton<cMainHud>.Instance.DeavtiveMainHud();
		
		roomSelectionInstance.SetBlockerActive( true );
		roomSelectionInstance.SetOpenAnimationDone( false );
		
		ForceStopRoomFloatingAnimation();
		
		roomSelectionInstance.selectedIndex = selectedIndex;
		
		selectedRoomForAnim = refRoomSelctionRefs.roomGameObjects[selectedIndex];
		refRoomSelctionRefs.byDefaultRoomParent.localPosition = selectedRoomForAnim.transform.localPosition;
		selectedRoomForAnim.transform.SetParent( refRoomSelctionRefs.byDefaultRoomParent );
		selectedRoomForAnim.transform.localPosition = Vector3.zero;

		Sequence exitAnimationSeq = DOTween.Sequence();
		exitAnimationSeq.Append(
			refRoomSelctionRefs.video.transform.DOScale( videoDefaultScale, moveAnimationDuration*animPercentage )
			.SetDelay(moveAnimationDuration*1f)
			.SetEase( Ease.InBack ) 
		)
		.Append(
			refRoomSelctionRefs.freeChestBtnBg.transform.DOLocalMoveX( freeChestDefaultX, moveAnimationDuration*animPercentage, false )
			.SetEase( Ease.InBack ) 
		)
		.Join(
			refRoomSelctionRefs.freeChestIcon.DOLocalMoveX( freeChestDefaultX, moveAnimationDuration*animPercentage, false )
			.SetEase( Ease.InBack ) 
		)
		.Join(
			refRoomSelctionRefs.crownChestIcon.DOScale( 0.0f, moveAnimationDuration*0.3f )
			.SetEase( Ease.InBack ) 
		)
		.Join(
			refRoomSelctionRefs.crownChestBtnBg.transform.DOLocalMoveX( crownChestDefaultX, moveAnimationDuration*animPercentage, false )
			.SetDelay(moveAnimationDuration*0.3f)	
			.SetEase( Ease.InBack, 1.1f ) 
		)
		.AppendCallback( 
			() => {
				PlayExitRoomScrollerAnimation();
			}
		)
		.AppendCallback(
			() => {
				// Delays are 0.07 * i, so chest 0 still starts first whatever the loop direction.
				for(int i = refRoomSelctionRefs.chestObjects.Length-1 ; i >= 0 ; i--)
				{
					PlayOpenExitAnimationOnChest( refRoomSelctionRefs.chestObjects[i], moveAnimationDuration*0.2f*i, 60.0f );
				}
			}
		)
		.Append(
			refRoomSelctionRefs.Player.transform.DOLocalMoveY( playerDefaultPosY, moveAnimationDuration*1, false )
			.SetEase( Ease.InBack ) 
		)
		.Join(
			refRoomSelctionRefs.bottonElements.transform.DOLocalMoveY( bottomElementsDefaultPosY, moveAnimationDuration*1, false )
			.SetEase( Ease.InBack ) 
		)
		.AppendCallback( roomSelectionInstance.ExitAnimationComplete )
		.Play();
	}

	public void VideoAnimationCompleted()
	{
		refRoomSelctionRefs.videoAnim.enabled = false;
	}
	
	public void EnableVideoAnimation()
	{
		refRoomSelctionRefs.videoAnim.enabled = true;
	}
	
	/// <summary>
	/// Kills the four chest sequences without completing them, cancels the controller's pending
	/// EnableVideoAnimation invoke, then destroys the view object.
	/// </summary>
	public void Close()
	{
		if( crownChestJumpSeq != null )
		{
			crownChestJumpSeq.Kill(false);
		}
		
		if( crownChestShineSeq != null )
		{
			crownChestShineSeq.Kill(false);
		}
		
		if( freeChestJumpSeq != null )
		{
			freeChestJumpSeq.Kill(false);
		}
		
		if( freeChestShineSeq != null )
		{
			freeChestShineSeq.Kill(false);
		}

		roomSelectionInstance.CancelInvoke("EnableVideoAnimation");
		GameObject.Destroy(refRoomSelctionRefs.gameObject);
	}
	
	public void QuitConfirmation()
	{
		Singleton<cAppState>.Instance.QuitConfirmation();
	}
	
	/// <summary>
	/// Positive seconds show formatted time; zero or negative clears the label.
	/// </summary>
	public void SetRemainingFreeChestTime( int remainingTime )
	{
		if( remainingTime > 0 )
		{
			refRoomSelctionRefs.freeChestTimeLeftTxt.text = Utils.ConvertTimeToStringFormat( remainingTime );
		}
		else
		{
			refRoomSelctionRefs.freeChestTimeLeftTxt.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Toggles the lock icon of free chest 0 or 1; any other index is ignored.
	/// </summary>
	public void SetFreeChestIconColor( int chestIndex, bool isLocked)
	{
		if( chestIndex == 0 )
			refRoomSelctionRefs.freeChestIconLock1.gameObject.SetActive(isLocked);
		else if( chestIndex == 1)
			refRoomSelctionRefs.freeChestIconLock2.gameObject.SetActive(isLocked);
	}
	
	/// <summary>
	/// Enabled shows the open colours and the OPEN label; disabled shows the locked colours with
	/// the countdown and its "Next in" label.
	/// </summary>
	public void SetFreeChestBtnEnable( bool enable )
	{
		if( enable == true )
		{
			refRoomSelctionRefs.freeChestBtnBg.color = kRoomSelection.CHEST_OPEN_BTN_COLOR;
			refRoomSelctionRefs.freeChestLBLTxt.color = kRoomSelection.CHEST_OPEN_HEADING_COLOR;
		}
		else
		{
			refRoomSelctionRefs.freeChestBtnBg.color = kRoomSelection.CHEST_LOCKED_BTN_COLOR;
			refRoomSelctionRefs.freeChestLBLTxt.color = kRoomSelection.CHEST_LOCKED_HEADING_COLOR;
		}
		
		refRoomSelctionRefs.freeChestTimeLeftTxt.gameObject.SetActive( !enable );
		refRoomSelctionRefs.freeChestNextInTxt.gameObject.SetActive( !enable );
		refRoomSelctionRefs.freeChestOpenTxt.gameObject.SetActive( enable );
	}
	
	public void SetRemainingCrownChestTime( int remainingTime )
	{
		if( remainingTime > 0 )
		{
			refRoomSelctionRefs.crownChestTimeLeftTxt.text = Utils.ConvertTimeToStringFormat( remainingTime );
		}
		else
		{
			refRoomSelctionRefs.crownChestTimeLeftTxt.text = string.Empty;
		}
	}
	
	/// <summary>
	/// claimable shows OPEN and hides both the bar and the lock; otherwise the bar appears only
	/// when enabled. The timer shows only when not enabled; e.g. enable true, claimable false shows
	/// the bar and lock and hides the timer.
	/// </summary>
	public void SetCrownChestBtnEnable( bool enable, bool claimable )
	{
		if( enable == true )
		{
			refRoomSelctionRefs.crownChestBtnBg.color = kRoomSelection.CHEST_OPEN_BTN_COLOR;
			refRoomSelctionRefs.crownChestLBLTxt.color = kRoomSelection.CHEST_OPEN_HEADING_COLOR;
		}
		else
		{
			refRoomSelctionRefs.crownChestBtnBg.color = kRoomSelection.CHEST_LOCKED_BTN_COLOR;
			refRoomSelctionRefs.crownChestLBLTxt.color = kRoomSelection.CHEST_LOCKED_HEADING_COLOR;
		}
		
		if(claimable){
			refRoomSelctionRefs.crownChestOpenTxt.gameObject.SetActive( true );
			refRoomSelctionRefs.crownChestBar.gameObject.SetActive( false );
		}
		else
		{
			refRoomSelctionRefs.crownChestOpenTxt.gameObject.SetActive( false );
			refRoomSelctionRefs.crownChestBar.gameObject.SetActive( enable );
		}
		refRoomSelctionRefs.crownChestTimeLeftTxt.gameObject.SetActive( !enable );
		refRoomSelctionRefs.crownChestNextInTxt.gameObject.SetActive( !enable );
		refRoomSelctionRefs.crownChestIconLock.gameObject.SetActive( !claimable );
		
	}

	/// <summary>
	/// Adds to the bar without a clamp here; Unity's Image clamps fillAmount to the 0 to 1 range.
	/// </summary>
	public void IncrementCrownChestBar( float updateValue )
	{
		refRoomSelctionRefs.crownChestSlider.fillAmount += updateValue;
	}
	
	public void SetCrownChestBarText( string text )
	{
		refRoomSelctionRefs.crownChestBarTxt.text = text;
	}
	
	/// <summary>
	/// Clamps only values above 1.
	/// </summary>
	public void SetCrownChestBarValue( float updatedValue )
	{
		if( updatedValue > 1.0f )
			updatedValue = 1.0f;
		refRoomSelctionRefs.crownChestSlider.fillAmount = updatedValue;
	}
	
	/// <summary>
	/// The index arrives in the chest controller's numbering, where free and crown chests come
	/// first; subtracting their count gives the victory slot, e.g. a count of 2 turns index 3 into
	/// slot 1. Helpers get the offset added back because they subtract it again.
	/// </summary>
	public void SetChestRemainingTime( int index, int remainingTime, mChest.ChestState state )
	{
		index  = index - chestInstance.GetFreeAndCrownChestsCount();
		// With time left the timer tag shows, the clock pin turns and the open tag and glow are
		// hidden; at zero the state text and open tag show, the timer hides and the glow turns on.
		if( remainingTime > 0 )
		{	
			refRoomSelctionRefs.chestTimeLeftTxts[index].text = Utils.ConvertTimeToStringFormat(remainingTime);
		
			if( !refRoomSelctionRefs.chestTimeBgs[index].activeInHierarchy )
			{
				refRoomSelctionRefs.chestTimeBgs[index].SetActive( true );
				refRoomSelctionRefs.chestTimerGlows[index].SetActive( true );
			}
			
			PlayClockAnimationOnChest( index );
		
			if( refRoomSelctionRefs.chestOpenBgs[index].activeInHierarchy )
			{
				refRoomSelctionRefs.chestOpenBgs[index].SetActive( false );
			}
			
			SetEnableOpenVictoryChestGlow( index + chestInstance.GetFreeAndCrownChestsCount(), false );
		}
		else
		{
			SetChestStateText( index + chestInstance.GetFreeAndCrownChestsCount(), state );
			
			if( refRoomSelctionRefs.chestTimeBgs[index].activeInHierarchy )
			{
				refRoomSelctionRefs.chestTimeBgs[index].SetActive( false );
				refRoomSelctionRefs.chestTimerGlows[index].SetActive( false );
			}
			
			SetEnableOpenVictoryChestGlow( index + chestInstance.GetFreeAndCrownChestsCount(), true );
		}
	}
	
	/// <summary>
	/// Same offset rule as SetChestRemainingTime; the glow is toggled only when its state actually
	/// differs.
	/// </summary>
	public void SetEnableOpenVictoryChestGlow( int index, bool enable )
	{
		index = index - chestInstance.GetFreeAndCrownChestsCount();
		if( !enable && refRoomSelctionRefs.chestOpenGlows[index].activeInHierarchy )
		{
			refRoomSelctionRefs.chestOpenGlows[index].SetActive( false );
		}
		else if( enable && !refRoomSelctionRefs.chestOpenGlows[index].activeInHierarchy )
		{
			refRoomSelctionRefs.chestOpenGlows[index].SetActive( true );
		}
	}
	
	/// <summary>
	/// The room text is written only on the hidden-to-shown change, so a call while already visible
	/// leaves the old number in place.
	/// </summary>
	public void SetChestRoomNumber( int index, bool enable, int roomNum )
	{
		index = index - chestInstance.GetFreeAndCrownChestsCount();
		if( !enable && refRoomSelctionRefs.chestRoomNumberTxts[index].gameObject.activeInHierarchy )
		{
			refRoomSelctionRefs.chestRoomNumberTxts[index].gameObject.SetActive( false );
		}
		else if( enable && !refRoomSelctionRefs.chestRoomNumberTxts[index].gameObject.activeInHierarchy )
		{
			refRoomSelctionRefs.chestRoomNumberTxts[index].text = "Room " + roomNum;
			refRoomSelctionRefs.chestRoomNumberTxts[index].gameObject.SetActive( true );
		}
	}
	
	/// <summary>
	/// Hides the timer tag and its glow only; the open tag is untouched.
	/// </summary>
	public void HideOpenAndTimeTagOfChest( int index )
	{
		index  = index - chestInstance.GetFreeAndCrownChestsCount();
		if( refRoomSelctionRefs.chestTimeBgs[index].activeInHierarchy )
		{
			refRoomSelctionRefs.chestTimeBgs[index].SetActive( false );			
			refRoomSelctionRefs.chestTimerGlows[index].SetActive( false );
		}
	}
	
	/// <summary>
	/// Text defaults to sharp yellow, and only Empty gets the dull colour; states other than the
	/// three cases keep their old text but still get sharp yellow, and the open tag is always
	/// shown.
	/// </summary>
	public void SetChestStateText( int index, mChest.ChestState currentState )
	{
		index  = index - chestInstance.GetFreeAndCrownChestsCount();
		Color stateTextColor = kRoomSelection.SHARP_YELLOW_COLOR;
		switch( currentState )
		{
			case mChest.ChestState.Empty:
			refRoomSelctionRefs.chestStateTxts[index].text = "EMPTY";
			stateTextColor = kRoomSelection.DULL_YELLOW_COLOR;
			break;
			
			case mChest.ChestState.Add:
			refRoomSelctionRefs.chestStateTxts[index].text = "UNLOCK";
			break;
			
			case mChest.ChestState.Open:
			refRoomSelctionRefs.chestStateTxts[index].text = "OPEN";
			break;
		}
		
		refRoomSelctionRefs.chestStateTxts[index].color = stateTextColor;
		if( !refRoomSelctionRefs.chestOpenBgs[index].activeInHierarchy )
		{
			refRoomSelctionRefs.chestOpenBgs[index].SetActive( true );
		}
	}
	
	/// <summary>
	/// Both setters take controller-numbered indices and change activity only when it differs from
	/// the requested visibility.
	/// </summary>
	public void SetVisibleEmptyVictoryChest( int index, bool visible )
	{
		index  = index - chestInstance.GetFreeAndCrownChestsCount();
		if( visible && !refRoomSelctionRefs.chestEmptyBgs[index].gameObject.activeInHierarchy )
		{
			refRoomSelctionRefs.chestEmptyBgs[index].gameObject.SetActive( visible );
		}
		else if( !visible && refRoomSelctionRefs.chestEmptyBgs[index].gameObject.activeInHierarchy )
		{
			refRoomSelctionRefs.chestEmptyBgs[index].gameObject.SetActive( visible );
		}
	}

	public void SetVisibleVictoryChest( int index, bool visible )
	{
		index  = index - chestInstance.GetFreeAndCrownChestsCount();
		if( visible && !refRoomSelctionRefs.chestObjects[index].gameObject.activeInHierarchy )
		{
			refRoomSelctionRefs.chestObjects[index].gameObject.SetActive( visible );
		}
		else if( !visible && refRoomSelctionRefs.chestObjects[index].gameObject.activeInHierarchy )
		{
			refRoomSelctionRefs.chestObjects[index].gameObject.SetActive( visible );
		}
	}
	
	/// <summary>
	/// The controller returns -1 when no chest was awarded, and then nothing in the UI changes.
	/// Otherwise the returned slot indexes the UI arrays directly and picks an animator state by
	/// name, e.g. slot 2 plays "victory_chest_award_2".
	/// </summary>
	public int AddNewVictoryChest( ChestsType victoryChestType, int roomId )
	{
		int addedVictoryChestIndex = chestInstance.AwardNewVictoryChest( victoryChestType, roomId );
		if(addedVictoryChestIndex!= -1){
		mChest addedVictoryChest = chestInstance.GetVictoryChestAtIndex(addedVictoryChestIndex);
		chestInstance.ApplyChestLevelSprites(refRoomSelctionRefs.victoryChestRefs[addedVictoryChestIndex], chestInstance.GetChestsTypeObject(addedVictoryChest.Type, addedVictoryChest.Level));
		Transform chestTransform = refRoomSelctionRefs.chestObjects[addedVictoryChestIndex];
		chestTransform.gameObject.SetActive( true );
		refRoomSelctionRefs.chestAwardAnimator[addedVictoryChestIndex].Play("victory_chest_award_" + addedVictoryChestIndex);
		}
		return addedVictoryChestIndex;
	}
	
	public void PlayClockAnimationOnChest( int index )
	{
		// Each call turns the pin a further -90 degrees over 0.5 s on top of its current rotation.
		refRoomSelctionRefs.clockPins[index].DOLocalRotate( new Vector3(0f, 0f, -90f), 0.5f, RotateMode.LocalAxisAdd).SetEase( Ease.OutBack );
	}

	/// <summary>
	/// Always switches the background, then returns early if a loop already runs on the focused
	/// card. Otherwise it kills the old loop and sends the old card to y 5, drops the new card to y
	/// -5 and lights only its glow. It then loops the new card between y 15 and -5, 2 s per leg,
	/// and checks the lock animation.
	/// </summary>
	void PlayRoomFloatingAnimation()
	{
		Singleton<cBackground>.Instance.ShowRoomBg( selectedIndex );

		GameObject focusedRoom = refRoomSelctionRefs.roomGameObjects[selectedIndex];
		
		if( roomFloatingSeq != null && selectedRoomForAnim.Equals(focusedRoom) )
		{
			return;
		}
		
		if( roomFloatingSeq != null )
		{
			roomFloatingSeq.Kill(false);
			roomFloatingSeq = null;
			selectedRoomForAnim.transform.DOLocalMoveY( 5.0f, 0.5f, false).Play();
		}
		
		focusedRoom.transform.DOLocalMoveY( -5.0f, 0.001f, false).Play();
		
		for( int i = 0; i < refRoomSelctionRefs.roomGlowObjects.Length; i++ )
		{
			if( selectedIndex != i )
			{
				refRoomSelctionRefs.roomGlowObjects[i].SetActive( false );
			}
			else
			{
				refRoomSelctionRefs.roomGlowObjects[i].SetActive( true );
			}
		}
		
		selectedRoomForAnim = focusedRoom;

		roomFloatingSeq = DOTween.Sequence();
		roomFloatingSeq.SetLoops(-1);
		roomFloatingSeq.Append(
			focusedRoom.transform.DOLocalMoveY( 15.0f, 2.0f, false )
			.SetEase(Ease.InOutSine)
		)
		.Append(
		 	focusedRoom.transform.DOLocalMoveY( -5.0f, 2.0f, false )
			.SetEase(Ease.InOutSine)
		).Play();
		
		CheckForLockAnimation();
	}
	
	/// <summary>
	/// Kills without completing, so the card stays wherever the float left it.
	/// </summary>
	void ForceStopRoomFloatingAnimation()
	{
		if( roomFloatingSeq != null )
		{
			roomFloatingSeq.Kill(false);
			roomFloatingSeq = null;
		}
	}
	
	public bool isRoomRefExists()
	{
		if( refRoomSelctionRefs != null )
			return true;
		return false;
	}
	
	/// <summary>
	/// Fire particles follow the tutorial override; the timeline particles follow enable as given.
	/// </summary>
	public void SetParticleEnable( bool enable )
	{
		SetEnableFireParticles(enable);
		
		for( int i=0; i<refRoomSelctionRefs.timeLineParticles.Length; i++ )
		{
			refRoomSelctionRefs.timeLineParticles[i].SetActive( enable );
		}
	}
	
	void SetEnableFireParticles(bool enable)
	{
		// Tutorial mode always forces the fire particles off.
		if(tutorialInstance.isTutorialMode)
			enable = false;
		
		for( int i=0; i<refRoomSelctionRefs.FireParticleObject.Length; i++ )
		{
			refRoomSelctionRefs.FireParticleObject[i].SetActive( enable );
		}
	}
	
	void ApplyLangaugeContants()
	{
		refRoomSelctionRefs.freeChestLBLTxt.text = "BONUS CHEST";
		refRoomSelctionRefs.crownChestLBLTxt.text = "WORD CHEST";
		refRoomSelctionRefs.freeChestNextInTxt.text = "Next in:";
		refRoomSelctionRefs.freeChestOpenTxt.text = "OPEN";
		refRoomSelctionRefs.crownChestNextInTxt.text = "Next in:";
		refRoomSelctionRefs.crownChestOpenTxt.text = "OPEN";
	}
	
	public void UpdateHelpShiftNotification(int count)
	{
		refRoomSelctionRefs.helpShiftNotificationCountTxt.text = ""+count;
		// The count text is always set, but the badge shows only for one or more.
		if( count < 1 )
			refRoomSelctionRefs.helpShiftNotificationObject.SetActive(false);
		else
			refRoomSelctionRefs.helpShiftNotificationObject.SetActive(true);
	}
	
	public void SetBlockerActive( bool enabled )
	{
		refRoomSelctionRefs.blocker.SetActive( enabled );
	}
	
	/// <summary>
	/// Enabling also restarts the background music; disabling only hides the view.
	/// </summary>
	public void SetActive( bool enable )
	{
		float fadeTime = 0.0f;
		if( enable )
		{
			gameAudioInstance.PlayMusic( kAudio.BackgroundMusic.backgroundMusic );
			fadeTime = 1.0f;
		}
		
		roomSelection.SetActive( enable );
	}

	public void ShowCrownChestInfo()
	{
		Singleton<cInfoDialog>.Instance.Open(InfoDialogType.WORD_CHEST, roomSelection.transform);
	}
	
	/// <summary>
	/// Activates at once and again when the slide-in animation's callback fires.
	/// </summary>
	public void AnimateAndActivate( bool isRightToCenterAnimate )
	{
		ActivateRoomSelection();
		if( isRightToCenterAnimate )
		{
			refRoomSelctionRefs.animator.AnimateRightToCenter( ActivateRoomSelection );
		}
		else
		{
			refRoomSelctionRefs.animator.AnimateLeftToCenter( ActivateRoomSelection );
		}
	}
	
	/// <summary>
	/// Deactivation happens only from the animation's completion callback.
	/// </summary>
	public void AnimateAndDeactivate( bool isCenterToRightAnimate )
	{
		if( isCenterToRightAnimate )
		{
			refRoomSelctionRefs.animator.AnimateCenterToRight( DeactivateRoomSelection );
		}
		else
		{
			refRoomSelctionRefs.animator.AnimateCenterToLeft( DeactivateRoomSelection );
		}
	}
	
	public void ActivateRoomSelection()
	{
		roomSelectionInstance.ActivateRoomSelection();
	}
	
	public void DeactivateRoomSelection()
	{
		roomSelectionInstance.DeactivateRoomSelection();
	}
	
	/// <summary>
	/// Looks the room up through roomId from LoadRoomsData and does nothing for unlocked rooms. For
	/// a locked room it disables the previous lock animator, enables this one and turns off the
	/// fire particle with the room's index.
	/// </summary>
	public void CheckForLockAnimation()
	{
		GameObject focusedRoom = refRoomSelctionRefs.roomGameObjects[selectedIndex];
		rRoomInfo roomInfo = focusedRoom.GetComponent<rRoomInfo>();
		mRoom room = Singleton<cEconomyReader>.Instance.RoomList[roomInfo.roomId];
		if(isRoomUnLocked(room.TrophiesRequired))
			return;
		if(roomLockAnimator != null)
			roomLockAnimator.enabled = false;
		roomLockAnimator = roomInfo.lockImage.gameObject.GetComponent<Animator>();
		roomLockAnimator.enabled = true;
		refRoomSelctionRefs.FireParticleObject[roomInfo.roomId].SetActive(false);
	}
}
