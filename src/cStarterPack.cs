/*
 * Tracks a timed starter pack offer chosen from the pack list held in cMasterPrefs. Open loads the
 * list and the current epoch time. Tick updates the time, drops the current pack once it has
 * expired and otherwise refreshes the market. AddNewStarterPack picks the pack at index 0 or,
 * failing that, the one for the highest unlocked room, starting its expiry timer and clearing the
 * timers of other unpurchased packs. GiveRewardOfPurchasedPack grants coins, gems and chests once
 * per pack, persisting each change through cMasterPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class cStarterPack : Singleton<cStarterPack>
{
	int currentTime;
	public mStarterPack currentStarterPack;
	private mStarterPack underPurchasePack;
	public List<mStarterPack> packsList = new List<mStarterPack>();
	bool forceOpenMarket;

	private cMarket marketInstance;

	public cStarterPack()
	{
		
	}

	public void Open()
	{
		currentTime = Utils.GetCurrentEpochTime();
		packsList = Singleton<cMasterPrefs>.Instance.PacksList;
	}


	public void Tick (int _currentTime)
	{
		currentTime = _currentTime;
		if (marketInstance == null)marketInstance= Singleton<cMarket>.Instance;
		// A result of -1 means no pack or an expired one. With ExpireEndTime 1000 and time 1000 it
		// returns 0, so the pack is kept; at 1001 it is cleared.
		int time = GetRemainingExpiryTimeOfPack();
		if(time<0 && currentStarterPack != null) {
			currentStarterPack = null;
			Singleton<cMainHud>.Instance.SetShopNotificationEnable(false);
		} else if (marketInstance != null)marketInstance.UpdateStarterPack();
	}

	public void InitiateCurrentPackPurchase()
	{
		underPurchasePack = currentStarterPack;
		// The reward is not given here; GiveRewardOfPurchasedPack receives the pack separately.
		Singleton<cInappHelper>.Instance.Purchase(underPurchasePack.BundleName);
	}

	public void GiveRewardOfPurchasedPack(mStarterPack packItem)
	{
		underPurchasePack = packItem;
		// The IsPurchased check means a repeated call for the same pack grants nothing.
		if (underPurchasePack != null && ! underPurchasePack.IsPurchased) {
			Singleton<cMainHud>.Instance.SetBlockerActive (true);
			Singleton<cMarket>.Instance.SetEnableBlocker (true);
			Singleton<cMarket>.Instance.AddPendingChestCR ();

			// Marked purchased and saved before any currency is added.
			underPurchasePack.IsPurchased = true;
			Singleton<cMasterPrefs>.Instance.UpdatePack (underPurchasePack,  packsList.IndexOf (underPurchasePack));
			Singleton<cPlayer>.Instance.AddCoins (underPurchasePack.CoinsCount);
			Singleton<cPlayer>.Instance.AddGems (underPurchasePack.GemsCount);
			Singleton<cMainHud>.Instance.AddCoinsAnimation (underPurchasePack.CoinsCount, 0.75f);
			Singleton<cMainHud>.Instance.AddGemsAnimation (underPurchasePack.GemsCount, 0.75f, 0.75f);

			List<mChest> chests = new List<mChest> ();
			for (int i=0;i<underPurchasePack.ChestXCount; i++) {
				mChest chest = new mChest ();
				chest.State = mChest.ChestState.Open;
				chest.RoomId = underPurchasePack.RoomId;

				// Room ids below 1 are raised to 1.
				if(chest.RoomId <1) chest.RoomId=1;

				chest.Type = mChest.ChestType.Victory;
				chest.Level = (mChest.ChestLevel)underPurchasePack.PackChestType;
				chests.Add (chest);
			}
			// Replaces the pending chest list rather than appending to it.
			Singleton<cMasterPrefs>.Instance.PendingChestsList = chests;

			underPurchasePack = null;
		}
	}

	public int GetRemainingExpiryTimeOfPack()
	{
		int remainingExpiry = -1;
		if (currentStarterPack != null && currentStarterPack.ExpireEndTime>= currentTime )
		{
			remainingExpiry = currentStarterPack.ExpireEndTime - currentTime;
		}
		return remainingExpiry;
	}

	public void AddNewStarterPack()
	{
		if (Singleton<cTutorial>.Instance.isTutorialMode)return;

		int currentRoomId = 0;
		int unlockedRoomId = Singleton<cMarket>.Instance.GetMaxUnlockedRoomID();

		// Index 0 is tried first; packsList must hold at least one entry.
		if(!isPackExpired(currentRoomId))
		{
			InitStarterPack(packsList[currentRoomId]);
		}
		else
		{
			if(unlockedRoomId>=1 && unlockedRoomId < packsList.Count && !isPackExpired(unlockedRoomId))
			InitStarterPack(packsList[unlockedRoomId]);
		}
	}

	void ResetRemainingExpireTime(int currentRoomId)
	{
		for(int i=1;i<packsList.Count;i++)
		{
			if(i!=currentRoomId && !packsList[i].IsPurchased)
			{
				packsList[i].ExpireEndTime = 0;
				Singleton<cMasterPrefs>.Instance.UpdatePack(packsList[i], i);
			}
		}
	}

	bool isPackExpired(int roomId)
	{
		bool show = true;
		mStarterPack packItem = packsList[roomId];
		// A pack counts as expired unless its RoomId matches its list index and its timer is
		// unstarted (0) or still in the future.
		if (packItem.RoomId==roomId)
		{
			if((packItem.ExpireEndTime==0 || packItem.ExpireEndTime > currentTime)) show = false;
		} 
		return show;
	}

	void InitStarterPack(mStarterPack packItem)
	{
		currentStarterPack = packItem;
		if(currentStarterPack.ExpireEndTime==0)
		{
			forceOpenMarket = true;
			// Starts the timer on first use: time 5000 with ExpireTimeRequired 3600 gives 8600.
			currentStarterPack.ExpireEndTime = currentTime + currentStarterPack.ExpireTimeRequired;
			Singleton<cMasterPrefs>.Instance.UpdatePack(currentStarterPack, packsList.IndexOf(currentStarterPack));
		}

		if (!packItem.IsPurchased) {
			Singleton<cMainHud>.Instance.SetShopNotificationEnable (true);
		}
		// Only this pack keeps its timer; index 0 is never reset because the loop starts at 1.
		ResetRemainingExpireTime(packsList.IndexOf(packItem));
	}

	public bool ShouldOpenMarketForPack()
	{
		// Stays true from the first timer start until SetMarketForceOpened clears it.
		return forceOpenMarket;
	}

    public void SetMarketForceOpened()
    {
        forceOpenMarket = false;
    }

	
}
