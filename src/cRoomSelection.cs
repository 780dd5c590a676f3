/*
 * Controls the room-selection screen by driving a cRoomSelectionView, reading chest, room, player
 * and tutorial state from singletons, and handling room, chest, ad and button requests. Open
 * creates the view if needed and calls Tick, which rebuilds the free, crown and victory chest
 * displays from the chest list. The view reference is null between Close and the next Open, so
 * only members that check it for null may run then. Selecting a room plays the exit animation and
 * stores a callback that ExitAnimationComplete runs after closing. Coroutines and Unity Invoke
 * timers pace the crown-chest word fill, the repeating chest jump animations and the video
 * animation re-enable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class cRoomSelection : Singleton<cRoomSelection>
{
	/// <summary>
	/// Created by Open when absent and set to null by Close; members that use it without a null
	/// check need the screen to be open.
	/// </summary>
	private cRoomSelectionView roomSelectionView;

	/// <summary>
	/// True from Open until Close; Update snaps scroll items only while this and isOpenAnimDone are
	/// both set.
	/// </summary>
	private bool isOpen;

	/// <summary>
	/// Used as an index into cEconomyReader.RoomList, not matched against mRoom.ID as GetRoomName
	/// does.
	/// </summary>
	public int selectedRoomId;

	/// <summary>
	/// Blocks a second room selection until the next Open resets it.
	/// </summary>
	private bool isSelected;

	private bool isOpenAnimDone;

	/// <summary>
	/// Completion flags for the crown and free chests: set by SetChestRemainingTime, cleared by
	/// Close and ClaimCrownChest; the claim methods check them and ChestsJumpCoroutine plays jump
	/// animations only while they are set.
	/// </summary>
	private bool isCrownChestCompleted;

	private bool isFreeChestCompleted;

	/// <summary>
	/// Rebuilt from zero on every SetChestRemainingTime pass as the number of free chests in the
	/// Open state.
	/// </summary>
	public int totalUnlockedFreeChest;

	public int totalUnlockedCrownChest;

	public bool isFirstLaunch = true;

	public int selectedIndex = 1;

	/// <summary>
	/// Words still to be animated into the crown bar, read from cChest on Open and counted down by
	/// AddingWordsToCrownChestCoroutine.
	/// </summary>
	private int pendingCrownChestWordsCount;

	/// <summary>
	/// The count shown on the crown bar text; reset from the chest list on each Tick while no fill
	/// runs, then raised once per animated word.
	/// </summary>
	private int crownChestBarCount;
    
	/// <summary>
	/// While true, Tick leaves the crown bar alone and schedules no further fill, so the
	/// step-by-step count is neither reset nor doubled.
	/// </summary>
	private bool isCrownWordsAddingAnimRunning;

	/// <summary>
	/// Positions in this list are the victory chest slot indexes handed to the view.
	/// </summary>
	private List<mChest> chestList = new List<mChest>();

	private cMainHud mainHudInstance;

	/// <summary>
	/// Stored by OpenMenuOnAnimationComplete and run by ExitAnimationComplete after the screen
	/// closes.
	/// </summary>
	private cRoomSelection.CallBackDelegate CallBack;

	private cTutorial tutorialInstance;

	private static cCommonDialog.CallBackDelegate na;

	public void SetPlayerName(string name)
	{
		this.roomSelectionView.PlayerName(name);
	}

	public void SetError(string error)
	{
		this.roomSelectionView.ErrorName(error);
	}

	public void Open()
	{
		// Cached here, so any method reading chestList, mainHudInstance or tutorialInstance needs
		// Open to have run at least once.
		this.chestList = Singleton<cChest>.Instance.chestList;
		this.mainHudInstance = Singleton<cMainHud>.Instance;
		if (this.roomSelectionView == null)
		{
			this.roomSelectionView = new cRoomSelectionView();
		}
		this.tutorialInstance = Singleton<cTutorial>.Instance;
		// Reset so Tick can schedule a fresh fill for the pending count read on the next line.
		this.isCrownWordsAddingAnimRunning = false;
		this.pendingCrownChestWordsCount = Singleton<cChest>.Instance.PendingCrownChestWords;
		this.roomSelectionView.Open();
		this.isSelected = false;
		this.isOpen = true;
		// Runs after the view opens so the chest display is filled straight away.
		this.Tick();
		if (this.tutorialInstance.isTutorialMode)
		{
			this.tutorialInstance.ExecuteTutorialNextStep();
		}
		Singleton<cHelpShift>.Instance.UpdateNotificationsCount();
	}

	public void Update()
	{
		if (this.isOpen && this.isOpenAnimDone)
		{
			this.roomSelectionView.SnapScrollItems();
		}
	}

	public void Tick()
	{
		// Does nothing while the screen is closed, since Close drops the view.
		if (this.roomSelectionView != null)
		{
			this.SetChestRemainingTime();
		}
	}

	public void RoomSelected(int roomId)
	{
		// The tutorial hand is hidden on every tap, even when the selection is then ignored.
		this.tutorialInstance.DeactivateHand();
		if (!this.isSelected)
		{
			int entryFee = Singleton<cEconomyReader>.Instance.RoomList[roomId].EntryFee;
			// A fee of -1 takes its value from kGame.kAllInRoomEntryFees. Example: a fee of 500
			// with 400 coins opens the coin purchase dialog; with 500 or more coins the room is
			// taken.
			if (entryFee == -1)
			{
				entryFee = kGame.kAllInRoomEntryFees;
			}
			if (entryFee <= Singleton<cPlayer>.Instance.player.TotalCoins)
			{
				// The view and main HUD blockers are raised before the exit animation starts.
				this.SetBlockerActive(true);
                Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BookSelectionSfx);
                this.isSelected = true;
				this.selectedRoomId = roomId;
				Singleton<cGame>.Instance.gameState = GameState.MatchMaking;
				// Match making is not loaded here: LoadMatchMaking is stored and runs only from
				// ExitAnimationComplete, after Close.
				this.OpenMenuOnAnimationComplete(new cRoomSelection.CallBackDelegate(Singleton<cGame>.Instance.LoadMatchMaking));
				Singleton<cAnalytics>.Instance.LogEvent("GameStart:RoomNumber:", this.selectedRoomId.ToString());
			}
			else
			{
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Coins", "Do you want to purchase Coins?", CurrencyType.Coins, delegate
				{
					// The confirm action opens the coin market in the shop.
					Singleton<cMainHud>.Instance.SelectShopButton(MarketType.Coins);
				}, null, 280f, 0f);
			}
		}
	}

	public void SetAdsObject()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.SetAdsObject();
		}
	}

	public void StartDrag()
	{
		this.roomSelectionView.StartDrag();
	}

	public void EndDrag()
	{
		this.roomSelectionView.EndDrag();
	}

	public mRoom GetSelectedRoom()
	{
		// Requires selectedRoomId to be a valid position in RoomList, which RoomSelected sets.
		return Singleton<cEconomyReader>.Instance.RoomList[this.selectedRoomId];
	}

	public int GetSelectedRoomIndex()
	{
		return this.selectedRoomId;
	}

	public void PlayerFBDataReceived()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.LoadPlayerData();
		}
	}

	public void UserProfileClicked()
	{
		Singleton<cUserProfile>.Instance.Open();
	}

	public void UpdateHelpShiftNotification(int count)
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.UpdateHelpShiftNotification(count);
		}
	}

	public void FeedbackClicked()
	{
		Debug.Log("Feedback");
		Singleton<cHelpShift>.Instance.ShowChat();
		Singleton<cRoomSelection>.Instance.UpdateHelpShiftNotification(0);
	}

	public void OpenMenuOnAnimationComplete(cRoomSelection.CallBackDelegate CallBack)
	{
		// Overwrites any earlier callback, so only the latest one runs.
		this.CallBack = CallBack;
		this.PlayExitAnimation();
	}

	public void MoveToNextItem()
	{
		this.roomSelectionView.MoveToNextItem();
	}

	public void MoveToPreviousItem()
	{
		this.roomSelectionView.MoveToPreviousItem();
	}

	public void PlayExitAnimation()
	{
		this.roomSelectionView.PlayExitAnimation();
	}

	public void ExitAnimationComplete()
	{
		// Close runs first, so the view is closed and released and its pending Invoke cancelled
		// before the callback moves on; a callback must already have been stored.
		this.Close();
		this.CallBack();
	}

	public void Close()
	{
		// Clearing the completion flags keeps ChestsJumpCoroutine from replaying jump animations;
		// the view is then closed and released, so a later Open builds a new one.
		this.SetCrownChestCompleted(false);
		this.SetFreeChestCompleted(false);
		this.isOpen = false;
		this.roomSelectionView.Close();
        // Cancels an EnableVideoAnimation still pending from VideoAnimationCompleted.
        this.CancelInvoke("EnableVideoAnimation");
        this.roomSelectionView = null;
	}

    public void ShowAds()
    {
        // With no rewarded ad ready, particles are turned off behind the dialog and turned back on
        // by its OK callback.
        if (Singleton<cAds>.Instance.IsRewardedAdAvailable())
        {
            Singleton<cAds>.Instance.ShowRewardedAd();
        }
        else
        {
            SetParticleEnable(false);
            Singleton<cCommonDialog>.Instance.Show("Bad Ad", "Oops! no ad to show right now, come back later!", DialogButtonType.Ok, delegate ()
            {
                SetParticleEnable(true);
            });
        }
    }

    public void VideoAnimationCompleted () {
        this.roomSelectionView.VideoAnimationCompleted();
        // Re-enables the video animation 4 seconds later by method name; EnableVideoAnimation
        // checks for a null view because Close may run in between.
        this.Invoke("EnableVideoAnimation", 4.0f);
        Debug.Log("Invoking Video anim");
    }

    public void EnableVideoAnimation()
    {
        Debug.Log("Video anim Started");
        if(this.roomSelectionView != null) {
            this.roomSelectionView.EnableVideoAnimation();
        }
       
    }

    public void SetParticleEnable(bool enable)
    {
        if (this.roomSelectionView != null)
            this.roomSelectionView.SetParticleEnable(enable);
    }

    public void SetBlockerActive(bool enabled)
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.SetBlockerActive(enabled);
		}
		// The HUD blocker is set even with no view, so this needs mainHudInstance from Open.
		this.mainHudInstance.SetBlockerActive(enabled);
	}

	public void SetActive(bool enable)
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.SetActive(enable);
		}
	}

	public void OpenLeaderboard()
	{
		Singleton<cLeaderboard>.Instance.Open();
	}

	private int GetRemainingChestTime(int unlockEndTime)
	{
		// Clamped at zero so an expired timer never shows a negative time; e.g. end 1000 at
		// current time 940 gives 60, at 1010 gives 0.
		int remainingTime = unlockEndTime - Singleton<cChest>.Instance.CurrentTime;
		if (remainingTime < 0)
		{
			remainingTime = 0;
		}
		return remainingTime;
	}

	public void SetRemainingFreeChestTime(int unlockEndTime)
	{
		// Needs an open view; there is no null check here.
		this.roomSelectionView.SetRemainingFreeChestTime(this.GetRemainingChestTime(unlockEndTime));
	}

	public void PlayFreeChestJumpAnimation()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.PlayFreeChestJumpAnimation();
		}
	}

	public void SetRemainingCrownChestTime(int unlockEndTime)
	{
		this.roomSelectionView.SetRemainingCrownChestTime(this.GetRemainingChestTime(unlockEndTime));
	}

	public void PlayCrownChestJumpAnimation()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.PlayCrownChestJumpAnimation();
		}
	}

	public void PlayAddPendingWordsAnimToCrownChest()
	{
		// Runs 1.5 seconds after Tick schedules it; if no words are pending by then it only clears
		// the running flag so Tick manages the bar again.
		if (this.pendingCrownChestWordsCount > 0)
		{
			this.StartCoroutine(this.AddingWordsToCrownChestCoroutine());
		}
		else
		{
			this.isCrownWordsAddingAnimRunning = false;
		}
	}

	private IEnumerator AddingWordsToCrownChestCoroutine()
	{
		// Spreads the fill over about 1.5 seconds in total: 3 pending words wait 0.5 s each, 6
		// wait 0.25 s. It is only started when the count is above zero, so the divisor is
		// positive.
		float waitTime = 1.5f / this.pendingCrownChestWordsCount;
		while (this.pendingCrownChestWordsCount > 0)
		{
			yield return new WaitForSeconds(waitTime);
			this.pendingCrownChestWordsCount--;
			// Pre-increment, so the text shows the new count: with a maximum of 10, 4 becomes 5
			// and '5/10' appears before the bar grows by one word's fraction.
			this.SetCrownChestBarText(++this.crownChestBarCount);
			this.IncrementCrownChestBar();
		}
		// Only after every word has been shown are the words committed to cChest and the flag
		// cleared, letting the next Tick redraw the bar from the chest list.
		Singleton<cChest>.Instance.AddWordsToCrownChest();
		this.isCrownWordsAddingAnimRunning = false;
		yield break;
	}

	private float GetCrownChestIncrementValue()
	{
		// Float division, so each word is a fraction of the full bar: a maximum of 10 words gives
		// 0.1 per word.
		float result = 1f / Singleton<cChest>.Instance.GetMaxCrownChestWordsCount();
		return result;
	}

	public void SetCrownChestBarText(int wordsCount)
	{
		if (this.roomSelectionView != null)
		{
			// Joins the count and the maximum with a slash, e.g. 4 and 10 give '4/10'.
			this.roomSelectionView.SetCrownChestBarText(string.Concat(new object[]
			{
				wordsCount,
				"/",
				Singleton<cChest>.Instance.GetMaxCrownChestWordsCount()
			}));
		}
	}

	public void IncrementCrownChestBar()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.IncrementCrownChestBar(this.GetCrownChestIncrementValue());
		}
	}

	public void SetCrownChestBarValue(int totalWords)
	{
		// With a maximum of 10, 4 words set the bar to 0.4.
		this.roomSelectionView.SetCrownChestBarValue(totalWords * this.GetCrownChestIncrementValue());
	}

	public void SetChestRemainingTime()
	{
		// Counts are rebuilt from zero on each call. For locked chests, the earliest unlock end
		// time of each type is kept, with 0 meaning none seen yet. Example: locked free chests
		// ending at 500 and 300 leave 300.
		this.totalUnlockedFreeChest = 0;
		int freeChestUnlockEndTime = 0;
		this.totalUnlockedCrownChest = 0;
		int crownChestUnlockEndTime = 0;
		int openCrownChestWordsCount = 0;
		for (int i = 0; i < this.chestList.Count; i++)
		{
			switch (this.chestList[i].Type)
			{
			case mChest.ChestType.Free:
				if (this.chestList[i].State == mChest.ChestState.Lock)
				{
					if (freeChestUnlockEndTime == 0)
					{
						freeChestUnlockEndTime = this.chestList[i].UnlockEndTime;
					}
					else if (freeChestUnlockEndTime > this.chestList[i].UnlockEndTime)
					{
						freeChestUnlockEndTime = this.chestList[i].UnlockEndTime;
					}
				}
				else if (this.chestList[i].State == mChest.ChestState.Open)
				{
					this.totalUnlockedFreeChest++;
				}
				break;
			case mChest.ChestType.Crown:
				if (this.chestList[i].State == mChest.ChestState.Lock)
				{
					if (crownChestUnlockEndTime == 0)
					{
						crownChestUnlockEndTime = this.chestList[i].UnlockEndTime;
					}
					else if (crownChestUnlockEndTime > this.chestList[i].UnlockEndTime)
					{
						crownChestUnlockEndTime = this.chestList[i].UnlockEndTime;
					}
				}
				else if (this.chestList[i].State == mChest.ChestState.Open)
				{
					this.totalUnlockedCrownChest++;
					// Among open crown chests, the largest WordsCount is what the bar shows.
					if (openCrownChestWordsCount < this.chestList[i].WordsCount)
					{
						openCrownChestWordsCount = this.chestList[i].WordsCount;
					}
				}
				break;
			case mChest.ChestType.Victory:
				// The view slot index is the chest's position in chestList. Empty hides the chest,
				// tags and room number; Add shows the chest and room number without a timer; any
				// other state shows the remaining unlock time.
				if (this.chestList[i].State == mChest.ChestState.Empty)
				{
					this.roomSelectionView.SetVisibleVictoryChest(i, false);
					this.roomSelectionView.SetVisibleEmptyVictoryChest(i, false);
					this.roomSelectionView.HideOpenAndTimeTagOfChest(i);
					this.roomSelectionView.SetChestStateText(i, this.chestList[i].State);
					this.roomSelectionView.SetEnableOpenVictoryChestGlow(i, false);
					this.roomSelectionView.SetChestRoomNumber(i, false, 0);
				}
				else if (this.chestList[i].State == mChest.ChestState.Add)
				{
					this.roomSelectionView.SetVisibleVictoryChest(i, true);
					this.roomSelectionView.SetVisibleEmptyVictoryChest(i, false);
					this.roomSelectionView.SetChestStateText(i, this.chestList[i].State);
					this.roomSelectionView.SetEnableOpenVictoryChestGlow(i, false);
					this.roomSelectionView.SetChestRoomNumber(i, true, this.chestList[i].RoomId);
				}
				else
				{
					this.roomSelectionView.SetVisibleVictoryChest(i, true);
					this.roomSelectionView.SetVisibleEmptyVictoryChest(i, false);
					int remainingChestTime = this.GetRemainingChestTime(this.chestList[i].UnlockEndTime);
					this.roomSelectionView.SetChestRemainingTime(i, remainingChestTime, this.chestList[i].State);
					this.roomSelectionView.SetChestRoomNumber(i, true, this.chestList[i].RoomId);
				}
				break;
			}
		}
		// With 2 open free chests both icons are shown unlocked; with 1, only the first is; with
		// none, both are shown locked. Any other count leaves the icon colours as they were.
		if (this.totalUnlockedFreeChest > 0)
		{
			this.SetFreeChestBtnEnable(true);
			if (this.totalUnlockedFreeChest == 2)
			{
				this.SetFreeChestIconColor(0, false);
				this.SetFreeChestIconColor(1, false);
			}
			else if (this.totalUnlockedFreeChest == 1)
			{
				this.SetFreeChestIconColor(0, false);
				this.SetFreeChestIconColor(1, true);
			}
			// This flag decides whether ClaimFreeChest claims and whether the jump animation
			// plays.
			if (!this.isFreeChestCompleted)
			{
				this.SetFreeChestCompleted(true);
			}
		}
		else
		{
			if (this.isFreeChestCompleted)
			{
				this.SetFreeChestCompleted(false);
			}
			this.SetFreeChestBtnEnable(false);
			this.SetFreeChestIconColor(0, true);
			this.SetFreeChestIconColor(1, true);
			// With no locked free chest, freeChestUnlockEndTime stays 0 and the timer shows 0.
			this.SetRemainingFreeChestTime(freeChestUnlockEndTime);
		}
		if (this.totalUnlockedCrownChest > 0)
		{
			bool claimable = false;
			// While a fill runs, the button, bar and text are left to the coroutine so its running
			// count is not reset.
			if (!this.isCrownWordsAddingAnimRunning)
			{
				claimable = Singleton<cChest>.Instance.isCrownChestClaimable(openCrownChestWordsCount);
				if (!this.isCrownChestCompleted && claimable)
				{
					this.SetCrownChestCompleted(true);
				}
				this.SetCrownChestBtnEnable(true, claimable);
				this.SetCrownChestBarValue(openCrownChestWordsCount);
				this.crownChestBarCount = openCrownChestWordsCount;
				this.SetCrownChestBarText(this.crownChestBarCount);
			}
			// The flag is set before scheduling, so Ticks in the next 1.5 seconds do not schedule
			// the fill again.
			if (this.pendingCrownChestWordsCount > 0 && !this.isCrownWordsAddingAnimRunning)
			{
				this.isCrownWordsAddingAnimRunning = true;
				base.Invoke("PlayAddPendingWordsAnimToCrownChest", 1.5f);
			}
		}
		else
		{
			if (this.isCrownChestCompleted)
			{
				this.SetCrownChestCompleted(false);
			}
			// With no open crown chest the button is disabled and the timer shows the earliest
			// locked crown chest, or 0 if there is none.
			this.SetCrownChestBtnEnable(false, false);
			this.SetRemainingCrownChestTime(crownChestUnlockEndTime);
		}
        
	}

	private void SetFreeChestIconColor(int chestIndex, bool isLocked)
	{
		this.roomSelectionView.SetFreeChestIconColor(chestIndex, isLocked);
	}

	private void SetFreeChestBtnEnable(bool enable)
	{
		this.roomSelectionView.SetFreeChestBtnEnable(enable);
	}

	public void ClaimFreeChest()
	{
		// Ignored entirely during the tutorial, including the hand hint below.
		if(this.tutorialInstance.isTutorialMode)
        {
			return;
        }
		this.tutorialInstance.DeactivateHand();
		if (this.isFreeChestCompleted)
		{
			Singleton<cChest>.Instance.ClaimFreeChest();
			// Shows whichever chest is first in cChest's list after the claim.
			this.ShowChestOpenView(Singleton<cChest>.Instance.chestList[0]);
		}
		else
		{
			Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
		}
	}

	public void ShowChestOpenView(mChest chestObj)
	{
		// Hides this screen and the HUD header and footer; SetActiveEnable is passed as the
		// callback that restores them.
		this.ReactivateView(false);
		Singleton<cChestOpen>.Instance.Open(chestObj, new Action(this.SetActiveEnable));
	}

	public void SetActiveEnable()
	{
		this.ReactivateView(true);
	}

	private void ReactivateView(bool enable)
	{
		this.SetActive(enable);
		this.mainHudInstance.SetActiveHeaderAndFooter(enable);
		// The tutorial advances on hiding and again on restoring.
		if (this.tutorialInstance.isTutorialMode)
		{
			this.tutorialInstance.ExecuteTutorialNextStep();
		}
	}

	private void SetCrownChestBtnEnable(bool enable, bool claimable)
	{
		this.roomSelectionView.SetCrownChestBtnEnable(enable, claimable);
	}

	public void ClaimCrownChest()
	{
		if (this.isCrownChestCompleted)
		{
			// The flag is cleared after a claim even if no chest is returned; the next Tick sets
			// it again if a crown chest is still claimable.
			mChest chestObj = Singleton<cChest>.Instance.ClaimCrownChest();
			if (chestObj != null)
			{
				this.ShowChestOpenView(chestObj);
			}
			this.SetCrownChestCompleted(false);
		}
		else
		{
			// When the chest is not claimable, the info panel shows only while words are still
			// pending.
			int crownChestPendingWordsCount = Singleton<cChest>.Instance.GetCrownChestPendingWordsCount();
			if (crownChestPendingWordsCount > 0)
			{
				this.roomSelectionView.ShowCrownChestInfo();
			}
			Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
		}
	}

	public void ClaimVictoryChest(int index)
	{
		if (Singleton<cChest>.Instance.StartUnLockVictoryChest(index))
		{
		}
		mChest chestObj = Singleton<cChest>.Instance.ClaimVictoryChest(index);
		// The open view appears only if ClaimVictoryChest returns a chest.
		if (chestObj != null)
		{
			this.ShowChestOpenView(chestObj);
		}
	}

	public void VictoryChestClicked(int index)
	{
		this.tutorialInstance.DeactivateHand();
		mChest victoryChestAtIndex = Singleton<cChest>.Instance.GetVictoryChestAtIndex(index);
		if (victoryChestAtIndex != null)
		{
			// Locked and just-added chests open the info dialog. An open chest is claimed at once
			// and shown only when the claimed object is this same chest.
			if (victoryChestAtIndex.State == mChest.ChestState.Lock || victoryChestAtIndex.State == mChest.ChestState.Add)
			{
				Singleton<cChestInfo>.Instance.Open(victoryChestAtIndex, index);
				Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ChestUnlock);
			}
			else if (victoryChestAtIndex.State == mChest.ChestState.Open)
			{
				Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ChestPopUp);
				mChest claimedChest = Singleton<cChest>.Instance.ClaimVictoryChest(index);
				if (victoryChestAtIndex != null && victoryChestAtIndex == claimedChest)
				{
					this.ShowChestOpenView(victoryChestAtIndex);
				}
			}
		}
	}
    
	public void AddNewVictoryChest()
	{
		// Pending chests are kept in two lists, type and room id, read at the same index.
		if (Singleton<cChest>.Instance.PendingVictoryChestRoomIDs.Count > 0)
		{
			bool anyChestPlaced = false;
			for (int i = 0; i < Singleton<cChest>.Instance.PendingVictoryChestRoomIDs.Count; i++)
			{
                
					ChestsType chestType = Singleton<cChest>.Instance.PendingVictoryChestType[i];
				int roomId = Singleton<cChest>.Instance.PendingVictoryChestRoomIDs[i];
				int addedVictoryChestIndex = this.roomSelectionView.AddNewVictoryChest(chestType, roomId);
				// The view returns -1 for a chest it did not place; one placement is enough to
				// raise the blocker.
				if (!anyChestPlaced && addedVictoryChestIndex != -1)
				{
					anyChestPlaced = true;
				}
            
			}
			if (anyChestPlaced)
			{
				this.SetBlockerActive(true);
				base.StartCoroutine(this.roomSelectionView.EnableBlockerAfterAddingVictoryChest());
			}
			// Both pending lists are cleared and saved whether or not each chest was placed, so
			// each batch is handled once.
			Singleton<cChest>.Instance.PendingVictoryChestRoomIDs.Clear();
			Singleton<cChest>.Instance.PendingVictoryChestType.Clear();
			Singleton<cChest>.Instance.SavePendingVictoryChests();
            

           
		}
		else
		{
            
			// With nothing pending, announcements are opened instead.
			base.StartCoroutine(this.roomSelectionView.OpenAnnoucementsForcefully());
		}
        
         

    }

	public void SetOpenAnimationDone(bool done)
	{
		this.isOpenAnimDone = done;
		if (done)
		{
			// Uses the string overloads because Unity's StopCoroutine by name stops only
			// coroutines started by name.
			base.StartCoroutine("ChestsJumpCoroutine");
		}
		else
		{
			base.StopCoroutine("ChestsJumpCoroutine");
		}
	}

	private IEnumerator ChestsJumpCoroutine()
	{
		// One cycle lasts 15 seconds: 3 s then the free chest jump, 3 s then the crown jump, 3 s
		// then four victory slot animations 2 s apart. The condition is checked only between
		// cycles, and StopCoroutine ends it sooner.
		while (this.isOpenAnimDone)
		{
			yield return new WaitForSeconds(3f);
			if (this.isFreeChestCompleted)
			{
				this.PlayFreeChestJumpAnimation();
			}
			yield return new WaitForSeconds(3f);
			if (this.isCrownChestCompleted)
			{
				this.PlayCrownChestJumpAnimation();
			}
			yield return new WaitForSeconds(3f);
			this.PlayOpenVictoryChestAnimation(0);
			yield return new WaitForSeconds(2f);
			this.PlayOpenVictoryChestAnimation(1);
			yield return new WaitForSeconds(2f);
			this.PlayOpenVictoryChestAnimation(2);
			yield return new WaitForSeconds(2f);
			this.PlayOpenVictoryChestAnimation(3);
		}
		yield break;
	}

	public void PlayOpenVictoryChestAnimation(int index)
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.PlayOpenVictoryChestAnimation(index);
		}
	}

	public void SetFreeChestCompleted(bool completed)
	{
		this.isFreeChestCompleted = completed;
	}

	public void SetCrownChestCompleted(bool completed)
	{
		this.isCrownChestCompleted = completed;
	}

	public void AnimateAndActivate(bool isRightToCenterAnimate)
	{
		this.roomSelectionView.AnimateAndActivate(isRightToCenterAnimate);
	}

	public void AnimateAndDeactivate(bool isCenterToRightAnimate)
	{
		this.roomSelectionView.AnimateAndDeactivate(isCenterToRightAnimate);
	}

	public void ActivateRoomSelection()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.SetActive(true);
		}
		// Advances the tutorial on activation except at tutorial step 25.
		if (this.tutorialInstance.isTutorialMode && this.tutorialInstance.tutorialSteps != 25)
		{
			this.tutorialInstance.ExecuteTutorialNextStep();
		}
	}

	public void DeactivateRoomSelection()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.SetActive(false);
		}
	}

	public string GetRoomName(int roomID)
	{
		List<mRoom> roomList = Singleton<cEconomyReader>.Instance.RoomList;
		// Linear search by mRoom.ID; an empty string is returned when no room matches.
		for (int i = 0; i < roomList.Count; i++)
		{
			if (roomList[i].ID == roomID)
			{
				return roomList[i].Name;
			}
		}
		return string.Empty;
	}

	public void SetFacebookData()
	{
		if (this.roomSelectionView != null)
		{
			this.roomSelectionView.SetFacebookData();
		}
	}

	public void FacebookClicked()
	{
		if (!Singleton<cMasterPrefs>.Instance.IsFacebookLoggedIn)
		{
		}
	}

	/// <summary>
	/// Parameterless callback type for the action run after the exit animation.
	/// </summary>
	public delegate void CallBackDelegate();
}
