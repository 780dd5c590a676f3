/*
 * Keeps the player's chest slots in a list ordered with free chests from index 0, crown chests
 * from index 2 and victory chests from index 4. It moves each slot through its states (Empty, Add,
 * Lock, Open) as chests are awarded, started, timed out, bought open with gems and claimed. Open
 * loads the list from cMasterPrefs once and starts a one-second coroutine that unlocks expired
 * chests and then ticks the room-selection and chest-info controllers. Each state change goes back
 * through cMasterPrefs.UpdateChest with the chest's absolute list index, while public
 * victory-chest methods take indices relative to the first victory slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cChest : Singleton<cChest>
{
	public List<mChest> chestList;
	
	/// <summary>
	/// Checked once per loop of Tick; once true, the coroutine exits at its next loop check, after
	/// its current one-second wait.
	/// </summary>
	private bool stopTick;		//	Tag to stop counter
	
	/// <summary>
	/// Seeded from the clock by InitialiazeCurrentTime, then advanced by one per Tick loop rather
	/// than reread, so every unlock time is compared against this counter.
	/// </summary>
	private int currentTime;	//	Current epoch time
	/// <summary>
	/// Incremented alongside currentTime on each Tick loop, counting seconds since the timer
	/// started.
	/// </summary>
	private int counter;		//	Seconds since game running

	/// <summary>
	/// The victory chest currently counting down; UpdateChestStatus clears it when that chest opens
	/// and adopts the first still-locked victory chest whenever it is null.
	/// </summary>
	public mChest startedVictoryChest;
	/// <summary>
	/// Supplies the per-type sprite arrays that ApplyChestLevelSprites picks from.
	/// </summary>
	public rChestLevels chestLevelsRef;
	private cStarterPack starterPackInstance;
	private cMasterPrefs masterPrefInstance;

	/// <summary>
	/// Taken from cMasterPrefs in Open and written back by SavePendingVictoryChests.
	/// </summary>
	public List<int> PendingVictoryChestRoomIDs;
	public List<ChestsType> PendingVictoryChestType;

//--Controllers
	private cRoomSelection roomSelectionInstance;
	private cChestInfo chestInfoInstance;


	/// <summary>
	/// Reads and writes go straight through to cMasterPrefs with no local copy, so
	/// AddWordsToCrownChest can drain a count that was stored earlier.
	/// </summary>
	public int PendingCrownChestWords
	{
		get
		{
			return Singleton<cMasterPrefs>.Instance.PendingCrownChestWordsCount;
		}
		
		set
		{
			Singleton<cMasterPrefs>.Instance.PendingCrownChestWordsCount = value;
		}
	}
#region General
	/// <summary>
	/// Safe to call again: the pref-backed references refresh on each call, but loading the list,
	/// seeding the clock and starting the timer happen only while chestList is null, so a second
	/// call does not start a second coroutine.
	/// </summary>
	public void Open(){

		masterPrefInstance = Singleton<cMasterPrefs>.Instance;
		PendingVictoryChestRoomIDs = Singleton<cMasterPrefs>.Instance.PendingVictoryChestRoomIDs;
		PendingVictoryChestType = Singleton<cMasterPrefs>.Instance.PendingVictoryChestType;
		if (chestList == null){
			chestList = Singleton<cMasterPrefs>.Instance.ChestList;
			starterPackInstance = Singleton<cStarterPack>.Instance;
			InitialiazeCurrentTime();
			InitTimer();
		}

	}
	
	/// <summary>
	/// Initialiazes the current time.
	/// </summary>
	public void InitialiazeCurrentTime(){

		currentTime = Utils.GetCurrentEpochTime();

	}
	
	public void InitTimer(){
		StartCoroutine(Tick());	
	}
	
	/// <summary>
	/// Each loop updates chest states and the starter pack before waiting, so the first update
	/// happens as soon as the timer starts.
	/// </summary>
	private IEnumerator Tick(){
		
		while(!stopTick){

			UpdateChestStatus();									//	Update status of chest globally
			starterPackInstance.Tick(currentTime);
			yield return new WaitForSeconds(1);
			currentTime++;
			counter++;
		}
		
	}

	
	/// <summary>
	/// A locked chest opens once currentTime reaches its UnlockEndTime, e.g. end 1000 at time 1000
	/// opens it. The open check runs before the adoption check on the same index, so a chest that
	/// has just opened is never adopted as startedVictoryChest.
	/// </summary>
	private void UpdateChestStatus(){

		for(int index = 0; index < chestList.Count; index++){
			if (chestList[index].State == mChest.ChestState.Lock && currentTime >= chestList[index].UnlockEndTime){
				chestList[index].State = mChest.ChestState.Open;
				Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
				if (chestList[index].Type == mChest.ChestType.Victory && startedVictoryChest != null && startedVictoryChest == chestList[index]){
					startedVictoryChest = null;
				}
			}
			if (startedVictoryChest == null && chestList[index].Type == mChest.ChestType.Victory && chestList[index].State == mChest.ChestState.Lock){
				startedVictoryChest = chestList[index];
			}

		}
		// Controllers are ticked even when no chest changed, so they get a tick every second.
		InvokeTickForControllers();
	}

#endregion


#region Controller Tick
	/// <summary>
	/// Looks up each controller singleton lazily and retries on later calls while the lookup gives
	/// null, so a tick is skipped rather than failing before that controller exists.
	/// </summary>
	public void InvokeTickForControllers(){

		if (roomSelectionInstance == null){
			roomSelectionInstance = Singleton<cRoomSelection>.Instance;
		}
		
		if (roomSelectionInstance != null){
			roomSelectionInstance.Tick();
		}
		
		if (chestInfoInstance == null){
			chestInfoInstance = Singleton<cChestInfo>.Instance;
		}
		
		if (chestInfoInstance != null){
			chestInfoInstance.Tick();
		}
	}
	#endregion
#region Chest Logic
	/// <summary>
	/// GetRemainingUnlockTime of given chest
	/// </summary>
	/// <returns>int</returns>
	/// <param name="chestObject">Chest.</param>
	public int GetRemainingUnlockTime(mChest chestObject){
		// Clamped at zero once the end time has passed, e.g. end 1000 at time 1010 gives -10,
		// returned as 0.
		int remainingTime = chestObject.UnlockEndTime - currentTime;
		if (remainingTime < 0){
			remainingTime = 0;
		} 
		return remainingTime;
	}

	/// <summary>
	/// Gets calculated waiting time for given chest type.
	/// </summary>
	/// <returns>int</returns>
	/// <param name="selectChestType">Select chest type.</param>
	private int GetWaitTimeForChest(mChest.ChestType selectChestType){

		// Returns the remaining time of the first chest in the type's group that is locked and
		// still counting, or 0 if none, so a newly claimed chest can be queued behind it. Free
		// chests are scanned from index 0 and crown chests from index 2; the scan stops at the
		// first chest of another type, which relies on each group being contiguous.
		int waitingTime = 0;
		int startingIndex = 0;
		if (selectChestType == mChest.ChestType.Crown){
			startingIndex = 2;
		}
		for(int index = startingIndex; index < chestList.Count; index++){
			if(chestList[index].Type == selectChestType) {
				if (chestList[index].State == mChest.ChestState.Lock && currentTime < chestList[index].UnlockEndTime){
					waitingTime = chestList[index].UnlockEndTime - currentTime;
					break;
				}
			} else {
				break;
			}
		}
		return waitingTime;
	}
#region Free Chest
	/// <summary>
	/// Clicks the on claim chest.
	/// </summary>
	public void ClaimFreeChest(){

		// Only the first Open free chest is claimed. Its end time is pushed back by any wait still
		// running on another free chest: with 300 seconds left on a locked one, the claimed chest
		// ends at currentTime + FREE_CHEST_UNLOCK_TIME_REQUIRED + 300, so the two countdowns run
		// one after the other.
		for(int index = 0; index < chestList.Count; index++){
			if(chestList[index].Type == mChest.ChestType.Free) {
				if(chestList[index].State == mChest.ChestState.Open) {
					int waitingTime = GetWaitTimeForChest(mChest.ChestType.Free);
					chestList[index].State = mChest.ChestState.Lock;
					chestList[index].UnlockEndTime = (currentTime + kChest.FREE_CHEST_UNLOCK_TIME_REQUIRED + waitingTime);
					// Stores the highest unlocked room at claim time; RoomId is what later selects
					// chest metadata, as in AddPendingChestsCards.
					chestList[index].RoomId = Singleton<cMarket>.Instance.GetMaxUnlockedRoomID();

					Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
					Singleton<cAnalytics>.Instance.LogEvent("Free Chest Claim" , string.Empty);
					break;
				}
			} else {
				break;
			}
		}
		// Runs even when no chest was claimed.
		InvokeTickForControllers();
	}
#endregion
#region Crown Chest
	/// <summary>
	/// Works like ClaimFreeChest for the crown group from index 2: the first Open crown chest is
	/// locked, its word count reset to 0 and its end time queued behind any crown chest still
	/// counting. Returns that chest, already changed, or null when none was Open.
	/// </summary>
	public mChest ClaimCrownChest(){
		
		mChest CrownChest = null;
		for(int index = 2; index < chestList.Count; index++){
			if(chestList[index].Type == mChest.ChestType.Crown) {
				if(chestList[index].State == mChest.ChestState.Open) {
					CrownChest = chestList[index];
					int waitingTime = GetWaitTimeForChest(mChest.ChestType.Crown);
					chestList[index].State = mChest.ChestState.Lock;
					chestList[index].WordsCount = 0;
					chestList[index].UnlockEndTime = (currentTime + kChest.CROWN_CHEST_UNLOCK_TIME_REQUIRED + waitingTime);
					chestList[index].RoomId = Singleton<cMarket>.Instance.GetMaxUnlockedRoomID();
					
					Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
					Singleton<cAnalytics>.Instance.LogEvent("Word Chest Claim" , string.Empty);
					break;
				}
			} else {
				break;
			}
		}
		InvokeTickForControllers();
		return CrownChest;
	}

	/// <summary>
	/// Reaching the threshold exactly counts as claimable.
	/// </summary>
	public bool isCrownChestClaimable(int totalWords){

		if (totalWords >= kChest.TOTAL_WORDS_COUNT_CROWN_CHEST){
			return true;
		}
		return false;
	}

	public int GetMaxCrownChestWordsCount(){
		return kChest.TOTAL_WORDS_COUNT_CROWN_CHEST;
	}
	/// <summary>
	/// Moves the pending word count held in cMasterPrefs onto the open crown chest with the most
	/// words, capped at TOTAL_WORDS_COUNT_CROWN_CHEST. Words over the cap are dropped, because
	/// pending is reset to 0 either way: with a cap of 20, 15 words plus 8 pending leaves 20 and
	/// clears the 8. If no crown chest is Open, the pending count is kept for a later call.
	/// </summary>
	public void AddWordsToCrownChest(){
	
		int pendingWordsCount = PendingCrownChestWords;
		if (pendingWordsCount > 0){
			mChest currentOpenCrownChest = GetCurrentOpenCrownChest();
			if (currentOpenCrownChest != null){
				currentOpenCrownChest.WordsCount += pendingWordsCount;
				if (currentOpenCrownChest.WordsCount > kChest.TOTAL_WORDS_COUNT_CROWN_CHEST){
					currentOpenCrownChest.WordsCount = kChest.TOTAL_WORDS_COUNT_CROWN_CHEST;
				}
				PendingCrownChestWords = 0;
				
				Singleton<cMasterPrefs>.Instance.UpdateChest(currentOpenCrownChest, chestList.IndexOf(currentOpenCrownChest));
				InvokeTickForControllers();
			}
		}

	}

	/// <summary>
	/// Words still needed to fill the current open crown chest; returns 0 both when that chest is
	/// full and when no crown chest is Open.
	/// </summary>
	public int GetCrownChestPendingWordsCount(){
	
		mChest crownChest = GetCurrentOpenCrownChest();
		if (crownChest != null){
			return (kChest.TOTAL_WORDS_COUNT_CROWN_CHEST - crownChest.WordsCount);
		}
		return 0;
	}

	/// <summary>
	/// Picks the Open crown chest with the highest WordsCount; the strict comparison keeps the
	/// earlier chest on ties. Returns null if none is Open.
	/// </summary>
	private mChest GetCurrentOpenCrownChest(){
	
		mChest CrownChest = null;
		for(int index = 2; index < chestList.Count; index++){
			if(chestList[index].Type == mChest.ChestType.Crown) {
				if(chestList[index].State == mChest.ChestState.Open) {
					if (CrownChest == null){
						CrownChest = chestList[index];
					}
					if (CrownChest.WordsCount < chestList[index].WordsCount){
						CrownChest = chestList[index];
					}
				}
			} else {
				break;
			}
		}
		return CrownChest;
	}
#endregion
	/// <summary>
	/// Gets the free and crown chests count.
	/// </summary>
	public int GetFreeAndCrownChestsCount(){
		// Offset between an absolute chestList index and a victory-relative one, e.g. absolute 5
		// is victory slot 1; every victory method uses it, so it must match the number of slots
		// before the first victory chest.
		return 4;
	}

#region Victory Chest

	/// <summary>
	/// Awards the new victory chest.
	/// </summary>
	public int AwardNewVictoryChest(ChestsType _victoryChestType, int roomId) {

		// Fills the first Empty victory slot with the level cast from the given type, puts it in
		// Add state (awarded, not yet unlocking) and records the room. Returns the
		// victory-relative index, e.g. a chest placed at absolute 6 returns 2, or -1 when no slot
		// is Empty.
		mChest.ChestLevel chestLevel = ChestsTypeToChestLevel(_victoryChestType);

		int chestAwardedIndex = -1;
		mChest chestObject = GetEmptyVictoryChestSlot();
		
		if(chestObject != null){
			chestAwardedIndex = chestList.IndexOf(chestObject);
			
			chestObject.Level = chestLevel;
			chestObject.UnlockTimeRequired = GetUnlockTimeRequiredOfChestLevel(chestLevel);
			chestObject.State = mChest.ChestState.Add;
			chestObject.RoomId = roomId;
			
			Singleton<cMasterPrefs>.Instance.UpdateChest(chestObject, chestAwardedIndex);
			
			// Set Award Index relative to Victory Chests
			chestAwardedIndex -= GetFreeAndCrownChestsCount();
		} 
		
		return chestAwardedIndex;
	}

	/// <summary>
	/// Converts the level back to ChestsType because cGameMetaData looks up unlock times by type.
	/// </summary>
	private int GetUnlockTimeRequiredOfChestLevel(mChest.ChestLevel _chestLevel){
		int unlockTimeRequired = 0;
		ChestsType chestsType = ChestLevelToChestsType(_chestLevel);
		
		unlockTimeRequired = Singleton<cGameMetaData>.Instance.GetChestUnlockTime (chestsType);
		
		return unlockTimeRequired;
		
	}

	/// <summary>
	/// Determines whether this instance is empty victory chest slot available.
	/// </summary>
	/// <returns><c>true</c> if this instance is empty victory chest slot available; otherwise, <c>false</c>.</returns>
	public bool IsEmptyVictoryChestSlotAvailable() {
		mChest chestObject = GetEmptyVictoryChestSlot();
		
		if(chestObject == null) return false;
		
		return true;
	}
	
	private mChest GetEmptyVictoryChestSlot() {
		
		mChest VictoryChest = null;
		// index is start by 4 means index 4 is the first victory chest.
		for(int index = GetFreeAndCrownChestsCount(); index < chestList.Count; index++){
			if(chestList[index].Type == mChest.ChestType.Victory) {
				if(chestList[index].State == mChest.ChestState.Empty) {
					VictoryChest = chestList[index];
					break;
				}
			} else {
				break;
			}
		}
		
		return VictoryChest;
	}
	
	
	/// <summary>
	/// How much victory chest slots are empty.
	/// </summary>
	/// <returns>int.</returns>
	public int TotalEmptyVictoryChestSlotAvailable() {
		
		// Uses the same scan as GetEmptyVictoryChestSlot but counts every Empty slot, so it is 0
		// exactly when IsEmptyVictoryChestSlotAvailable is false.
		int slotCount = 0;
		// index is start by 4 means index 4 is the first victory chest.
		for(int index = GetFreeAndCrownChestsCount(); index < chestList.Count; index++){
			if(chestList[index].Type == mChest.ChestType.Victory) {
				if(chestList[index].State == mChest.ChestState.Empty) {
					slotCount++;
				}
			} else {
				break;
			}
		}
		
		return slotCount;
	}

	/// <summary>
	/// Takes a victory-relative index, e.g. 0 means absolute index 4. Only a chest in Add state
	/// starts: its end time becomes now plus its stored UnlockTimeRequired and it becomes
	/// startedVictoryChest. Any other state returns false with no change.
	/// </summary>
	public bool StartUnLockVictoryChest(int index){
	
		bool StartUnlock = false;
		
		index = index + GetFreeAndCrownChestsCount();
		
		if(chestList[index].State == mChest.ChestState.Add) {
			
			chestList[index].UnlockEndTime = currentTime + chestList[index].UnlockTimeRequired;
			chestList[index].State = mChest.ChestState.Lock;
			
			startedVictoryChest = chestList[index];
			
			Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
			
			InvokeTickForControllers();
			
			StartUnlock = true;
		}
		
		return StartUnlock;
	}
	
	
	/// <summary>
	/// Returns the chest's full unlock duration, not the time left; chestObj must be an element of
	/// chestList.
	/// </summary>
	public int GetTimeOfForceOpenVictoryChest(mChest chestObj) {
		int index = chestList.IndexOf(chestObj);
		return chestList[index].UnlockTimeRequired;
	}
	
	/// <summary>
	/// Starts the countdown like StartUnLockVictoryChest but checks no state, sets no
	/// startedVictoryChest and ticks no controllers; the next UpdateChestStatus adopts it if no
	/// started chest is set.
	/// </summary>
	public void ForceMarkVictoryChestStarted(mChest chestObj) {
		
		int index = chestList.IndexOf(chestObj);
		
		chestList[index].UnlockEndTime = currentTime + chestList[index].UnlockTimeRequired;
		chestList[index].State = mChest.ChestState.Lock;
		
		Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
	}
	
	
	/// <summary>
	/// Same as the index overload, but finds the chest by reference in chestList.
	/// </summary>
	public bool StartUnLockVictoryChest(mChest chestObj){
		
		bool StartUnlock = false;
		int index = chestList.IndexOf(chestObj);
		
		if(chestList[index].State == mChest.ChestState.Add) {
			
			chestList[index].UnlockEndTime = currentTime + chestList[index].UnlockTimeRequired;
			chestList[index].State = mChest.ChestState.Lock;
			startedVictoryChest = chestList[index];
			Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
			
			InvokeTickForControllers();
			StartUnlock = true;;
		}
		
		return StartUnlock;
	}
	
	
	/// <summary>
	/// Converts a victory-relative index to an absolute one, e.g. 2 reads chestList[6].
	/// </summary>
	public mChest GetVictoryChestAtIndex(int index){
		index +=  GetFreeAndCrownChestsCount();
		return chestList[index];
	}

	/// <summary>
	/// Clicks the on claim victory chest.
	/// </summary>
	public mChest ClaimVictoryChest(int index){
		
		// Claiming an Open victory chest empties its slot so AwardNewVictoryChest can reuse it;
		// the returned object is that emptied slot, still carrying its type, level and room.
		// Returns null when the chest is not Open.
		mChest victoryChest = null;
		index += GetFreeAndCrownChestsCount();

		if(chestList[index].State == mChest.ChestState.Open) {
			chestList[index].State = mChest.ChestState.Empty;
			Singleton<cMasterPrefs>.Instance.UpdateChest(chestList[index], index);
			InvokeTickForControllers();
			victoryChest = chestList[index];
			Singleton<cAnalytics>.Instance.LogEvent("Victory Chest Claim" , GetChestsTypeObject(victoryChest.Type, victoryChest.Level).ToString());
		}
		
		return victoryChest;
	}
	
#endregion	
	/// <summary>
	/// Opens the chest with gems.
	/// </summary>
	/// <param name="chestObject">Chest object.</param>
	public void OpenChestWithGems(mChest chestObject) {
	
		// Only a locked chest with time left can be bought open, and the gem cost comes from its
		// remaining seconds; if the player cannot afford it, nothing happens. Setting the end time
		// to now and calling UpdateChestStatus opens the chest at once instead of on the next
		// tick, storing it and ticking the controllers.
		if(chestObject != null && chestObject.State == mChest.ChestState.Lock) {
			int RemainingTime = GetRemainingUnlockTime(chestObject);
			
			if(RemainingTime > 0) {
				int cost = Utils.GetGemsCountAgainstTime(RemainingTime);
				if(cost <= Singleton<cPlayer>.Instance.GetGems()) {
					Singleton<cAnalyticsHelper>.Instance.SendGemsUsed ("Open Now" , cost, string.Empty);
					Singleton<cPlayer>.Instance.DeductGems(cost);
					Singleton<cMainHud>.Instance.DeductGemsAnimation(cost, 1f , 0f);

					chestObject.UnlockEndTime = currentTime;
					UpdateChestStatus();
				}
			}
		}
	}
#endregion
	
	/// <summary>
	/// Sets to true when game ends.
	/// </summary>
	public void SetStopTick()	{
		stopTick = true;
	}

	public void SavePendingVictoryChests(){
		Singleton<cMasterPrefs>.Instance.PendingVictoryChestRoomIDs = PendingVictoryChestRoomIDs;
		Singleton<cMasterPrefs>.Instance.PendingVictoryChestType = PendingVictoryChestType;
	}

	/// <summary>
	/// Lists remaining seconds for each chest of the type that is locked and still counting,
	/// scanning its group from index 0, 2 or 4 until another type appears. Any other type scans
	/// from 0.
	/// </summary>
	public List<int> GetRemainingTimeOfChests(mChest.ChestType _type){

		List<int> remainingTimeList = new List<int>();
		int startingIndex = 0;

		switch(_type){
			case mChest.ChestType.Free:
				startingIndex = 0;
				break;
			case mChest.ChestType.Crown:
				startingIndex = 2;
				break;
			case mChest.ChestType.Victory:
				startingIndex = GetFreeAndCrownChestsCount();
				break;
			default:
				break;
		}

		for(int index = startingIndex; index < chestList.Count; index++){

			if (chestList[index].Type == _type){
				if (chestList[index].State == mChest.ChestState.Lock && chestList[index].UnlockEndTime > currentTime){
					remainingTimeList.Add(chestList[index].UnlockEndTime - currentTime);
				}
			} else {
				break;
			}
		}
		return remainingTimeList;
	}

	public int CurrentTime {
		get{
			return currentTime;
		}
	}

	/// <summary>
	/// Gets the box sprite of the chest.
	/// </summary>
	public Sprite GetBoxSpriteOfChest(ChestsType chestType){
		// Passes no chest view, so this only looks up the sprite array and returns its box sprite,
		// or null for a type with no sprites.
		Sprite[] chestSprite = ApplyChestLevelSprites(null, chestType);
		if (chestSprite != null){
			return chestSprite[kChest.BOX_INDEX];
		} 
		return null;
	}

	/// <summary>
	/// In tutorial mode every chest shows as wooden. Free chests share the wooden sprites, and
	/// types missing from the switch yield null with no image changed. When chestRef is given, each
	/// of its four images that exists gets the matching sprite and is resized to it.
	/// </summary>
	public Sprite[] ApplyChestLevelSprites(rChest chestRef, ChestsType chestType){
		if (Singleton<cTutorial>.Instance.isTutorialMode){
			chestType = ChestsType.Wooden;
		}
		Sprite[] chestSpriteArray = null;
		switch(chestType){
			case ChestsType.Free:
			case ChestsType.Wooden:
				chestSpriteArray = chestLevelsRef.woodenChestSprites;
				break;
				
			case ChestsType.WordChest:
				chestSpriteArray = chestLevelsRef.crownChestSprites;
				break;
				
			case ChestsType.Silver:
				chestSpriteArray = chestLevelsRef.silverChestSprites;
				break;
				
			case ChestsType.Golden:
				chestSpriteArray = chestLevelsRef.goldenChestSprites;
				break;
				
			case ChestsType.Megical:
				chestSpriteArray = chestLevelsRef.magicalChestSprites;
				break;
				
			case ChestsType.GaintChest:
				chestSpriteArray = chestLevelsRef.giantChestSprites;
				break;
				
			case ChestsType.SuperMegical:
				chestSpriteArray = chestLevelsRef.superMagicalChestSprites;
				break;
				
			case ChestsType.Epic:
				chestSpriteArray = chestLevelsRef.epicChestSprites;
				break;
				
			case ChestsType.Legendary:
				chestSpriteArray = chestLevelsRef.legendaryChestSprites;
				break;
				
			default:
				break;
		}
		if (chestSpriteArray != null && chestRef != null){
			if (chestRef.boxImg != null){
				chestRef.boxImg.sprite = chestSpriteArray[kChest.BOX_INDEX];
				chestRef.boxImg.SetNativeSize();
			}
			if (chestRef.lidImg != null){
				chestRef.lidImg.sprite = chestSpriteArray[kChest.LID_INDEX];
				chestRef.lidImg.SetNativeSize();
			}
			if (chestRef.topImg != null){
				chestRef.topImg.sprite = chestSpriteArray[kChest.TOP_INDEX];
				chestRef.topImg.SetNativeSize();
			}
			if (chestRef.bottomImg != null){
				chestRef.bottomImg.sprite = chestSpriteArray[kChest.BOTTOM_INDEX];
				chestRef.bottomImg.SetNativeSize();
			}
		}


		return chestSpriteArray;
	}

	/// <summary>
	/// Chests the type to chest level.
	/// </summary>
	/// <returns>The type to chest level.</returns>
	/// <param name="_chestType">Chest type.</param>
	public mChest.ChestLevel ChestsTypeToChestLevel(ChestsType _chestType){
		// A plain cast, so it relies on ChestsType and mChest.ChestLevel sharing numeric values.
		return (mChest.ChestLevel)_chestType;
	}

	/// <summary>
	/// Chests the level to chest type.
	/// </summary>
	/// <returns>The level to chest type.</returns>
	/// <param name="_chestLevel">Chest level.</param>
	public ChestsType ChestLevelToChestsType(mChest.ChestLevel _chestLevel){
		return (ChestsType)_chestLevel;
	}

	/// <summary>
	/// Free and crown chests take their ChestsType by casting the chest type, victory chests by
	/// casting their level, so both enum pairs must line up numerically.
	/// </summary>
	public ChestsType GetChestsTypeObject(mChest.ChestType _chestType, mChest.ChestLevel _chestLevel){

		ChestsType chestsType = ChestsType.Wooden;
		if (_chestType == mChest.ChestType.Free || _chestType == mChest.ChestType.Crown){
			chestsType = (ChestsType)_chestType;
		} else {
			chestsType = (ChestsType)_chestLevel;
		}
		return chestsType;
		
	}

	public string GetChestTitleName(ChestsType type){
		// Tutorial mode forces the wooden title. Types not listed, including Free and WordChest,
		// return an empty string.
		if (Singleton<cTutorial>.Instance.isTutorialMode){
			type = ChestsType.Wooden;
		}
		string titleName = string.Empty;
		switch(type){
			case ChestsType.Epic:
				titleName = "Epic Chest";
				break;

			case ChestsType.GaintChest:
				titleName = "Jumbo Chest";
				break;

			case ChestsType.Golden:
				titleName = "Schmancy Chest";
				break;

			case ChestsType.Legendary:
				titleName = "Legendary Chest";
				break;

			case ChestsType.Megical:
				titleName = "Grand Chest";
				break;

			case ChestsType.Silver:
				titleName = "Swanky Chest";
				break;

			case ChestsType.SuperMegical:
				titleName = "Super Grand Chest";
				break;

			case ChestsType.Wooden:
				titleName = "Wooden Chest";
				break;
			default:
				break;
		}
		return titleName;
	}

	/// <summary>
	/// Writes the in-memory list back to cMasterPrefs.
	/// </summary>
	public void Close(){
		Singleton<cMasterPrefs>.Instance.ChestList = chestList;
	}

	/// <summary>
	/// Relies on masterPrefInstance, which Open sets. For each pending chest, metadata is found
	/// from its type and room, its card list is added to the player's cards and the HUD is
	/// refreshed. The pending list is then replaced with an empty one so the same cards are not
	/// added again.
	/// </summary>
	public void AddPendingChestsCards(){

		List<mChest> pendingChests = masterPrefInstance.PendingChestsList;
		for(int i = 0; i < pendingChests.Count; i++){
			mChest chest = pendingChests[i];

			mChestMetaData chestMetaData = Singleton<cGameMetaData>.Instance.GetChestMetaData(Singleton<cChest>.Instance.GetChestsTypeObject(chest.Type, chest.Level), chest.RoomId);
			List<mCard> cards = null;
		
			cards = Singleton<cGameMetaData>.Instance.GetChestCardList(chestMetaData.Type, chestMetaData.RoomID);
			
			Singleton<cCards>.Instance.AddCards(cards, Singleton<cChest>.Instance.GetChestsTypeObject(chest.Type, chest.Level));
			Singleton<cMainHud>.Instance.UpdateUserData();
		}
		masterPrefInstance.PendingChestsList = new List<mChest>();
	}

	/// <summary>
	/// Unity calls this on pause and resume: a pause schedules local notifications through
	/// cAppState, and a resume cancels them.
	/// </summary>
	private void OnApplicationPause(bool isPause) {

        Debug.Log("OnApplicationPause");
        if (isPause) {
			Singleton<cAppState>.Instance.SetLocalNotification();
        }
        else {
			Singleton<cLocalNotification>.Instance.CancelNotifications ();
		}
	}
}
