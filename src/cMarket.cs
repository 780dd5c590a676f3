/*
 * Controls the shop screen and routes its purchases. Open builds a new cMarketView each time. The
 * first call only creates, caches and hides the prefab; later calls reuse cachedMarketPrefab. Gem
 * items go to the in-app purchase helper. Coin items go through cPurchaseConfirmation, which calls
 * back into PurchaseCoinsCallback. Chest items go to cChestInfo, whose purchase ends in
 * PurchaseChestCallback. Starter pack state comes from cStarterPack. Pending purchased chests open
 * one at a time through a callback and coroutine chain with cChestOpen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cMarket : Singleton<cMarket>
{
	// Cached Shop GameObject
	public GameObject cachedMarketPrefab;

	public cMarketView marketView;

	public cStarterPack starterPackInstance;

	private bool isViewOpen;

	/// <summary>
	/// Stays true until the first cMarketView.Open creates the cached prefab, and that view sets it
	/// to false.
	/// </summary>
	public bool isViewFirstOpen = true;

	private MarketType marketType = MarketType.None;

	/// <summary>
	/// Open Store View.
	/// </summary>
	public void Open(MarketType _marketType = MarketType.None)
	{
		marketType = _marketType;
		starterPackInstance = Singleton<cStarterPack>.Instance;
		// isViewOpen is false while the view builds and true afterwards, and UpdateStarterPack
		// reads it.
		isViewOpen = false;
		marketView = new cMarketView();
		marketView.Open(marketType);
		isViewOpen = true;

		// On the first open the view hides itself and keeps its own open flag false, so the view
		// ignores this update.
		UpdateStarterPack();
	}

	public void SnapMarketToType(MarketType _marketType)
	{
		if (marketView != null)
			StartCoroutine(marketView.SnapMarketToType(_marketType, 0f));
	}

	public void SetEnableBlocker(bool enable)
	{
		if (marketView != null)
			marketView.SetEnableBlocker(enable);
	}

	/// <summary>
	/// Close Store View.
	/// </summary>
	public void Close()
	{
		// Only the Close call is guarded; clearing marketView and isViewOpen are separate
		// statements that always run.
		if (marketView != null) marketView.Close(); marketView = null; isViewOpen = false;
	}

	public void EnableViewActive()
	{
		if (marketView != null) marketView.SetActive(true);
		Singleton<cMainHud>.Instance.SetActiveHeaderAndFooter(true);
	}
	public void DisableViewActive()
	{
		if (marketView != null) marketView.SetActive(false);
		Singleton<cMainHud>.Instance.SetActiveHeaderAndFooter(false);
	}

	/// <summary>
	/// Handles a purchase request for a market item.
	/// </summary>
	/// <param name="marketItemRef"></param>
	public void PurchaseMarketItem(rMarketItem marketItemRef)
	{
		if (marketItemRef.itemType == MarketItemType.Gems)
		{
			Singleton<cAnalytics>.Instance.LogEvent(marketItemRef.name, string.Empty);
			Singleton<cInappHelper>.Instance.Purchase(marketItemRef.packBundleID);
		}
		else if (marketItemRef.itemType == MarketItemType.Coins)
		{
			Singleton<cPurchaseConfirmation>.Instance.Open(marketItemRef);
		}
		else if (marketItemRef.itemType == MarketItemType.Chests)
		{
			Singleton<cChestInfo>.Instance.Open(marketItemRef);
		}
	}

	/// <summary>
	/// Callback for market item purchase.
	/// </summary>
	/// <param name="marketItemRef">Market item reference.</param>
	public void PurchaseCoinsCallback(rMarketItem marketItemRef)
	{
		PurchaseCoins(marketItemRef.packBundleID);
	}

	private void PurchaseCoins(string bundleID)
	{
		List<mInapp> coinMarketItems = Singleton<cEconomyReader>.Instance.CoinMarketItems;

		// Every entry whose BundleName equals bundleID is handled. An entry is silently skipped
		// when its Price exceeds the player's gems, for example a Price of 50 with 40 gems.
		for (int i = 0; i < coinMarketItems.Count; i++)
		{
			if (coinMarketItems[i].BundleName.Equals(bundleID))
			{
				if (coinMarketItems[i].Price <= Singleton<cPlayer>.Instance.GetGems())
				{
					Singleton<cAnalyticsHelper>.Instance.SendGemsUsed("Market Coins", (int)coinMarketItems[i].Price, "");
					Singleton<cPlayer>.Instance.DeductGems((int)coinMarketItems[i].Price);
					Singleton<cMainHud>.Instance.UpdateUserData();
					Singleton<cAnalyticsHelper>.Instance.SendCoinsAdd("Market Chest", coinMarketItems[i].Amount);
					Singleton<cPlayer>.Instance.AddCoins(coinMarketItems[i].Amount);
					Singleton<cMainHud>.Instance.AddCoinsAnimation(coinMarketItems[i].Amount, 1f, 0f);
					Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BuyingGold);
				}
			}
		}

	}

	/// <summary>
	/// Callback for market chest purchase.
	/// </summary>
	/// <param name="marketItemRef">Market item reference.</param>
	/// <param name="chestObj">Chest object.</param>
	public void PurchaseChestCallback(rMarketItem marketItemRef, mChest chestObj)
	{
		PurchaseChest(marketItemRef);

		chestObj.RoomId = marketItemRef.packID;
		// packBundleID holds the numeric chest type written by cMarketView.PopulateMarketChests,
		// so "3" becomes (mChest.ChestLevel)3. packID holds the unlocked room ID.
		chestObj.Level = (mChest.ChestLevel)int.Parse(marketItemRef.packBundleID);

		// The market is hidden while the chest opens, and EnableViewActive is passed as the
		// callback that shows it again.
		DisableViewActive();
		Singleton<cAnalytics>.Instance.LogEvent("Victory Chest Claim", Singleton<cChest>.Instance.GetChestsTypeObject(chestObj.Type, chestObj.Level).ToString());
		Singleton<cChestOpen>.Instance.Open(chestObj, EnableViewActive);
	}

	private void PurchaseChest(rMarketItem marketItemRef)
	{
		// The price is read back from the label text, and int.Parse throws if that text is not a
		// plain integer.
		int price = int.Parse(marketItemRef.packGemsPrice.text);

		if (Singleton<cPlayer>.Instance.GetGems() >= price)
		{
			Singleton<cAnalyticsHelper>.Instance.SendGemsUsed("Market Chest", price, "");
			Singleton<cPlayer>.Instance.DeductGems(price);
			Singleton<cMainHud>.Instance.UpdateUserData();
			Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BuyWithGemsSfx);
		}
	}

	public int GetMaxUnlockedRoomID()
	{
		// Falls back to room 1 when no room is unlocked. cMarketView indexes ChestMarketItems by
		// ID minus 1, so this maps to the first entry.
		if (Singleton<cPlayer>.Instance.GetMaxUnlockedRoom() != null)
			return Singleton<cPlayer>.Instance.GetMaxUnlockedRoom().ID;
		else
			return 1;
	}

	public string GetArenaName(int roomID)
	{
		return Singleton<cRoomSelection>.Instance.GetRoomName(roomID);
	}

	public string GetChestName(ChestsType type)
	{
		// Any chest type not listed here yields an empty name.
		if (type == ChestsType.Megical)
			return "Grand Chest";
		else if (type == ChestsType.SuperMegical)
			return "Super Grand Chest";
		else if (type == ChestsType.GaintChest)
			return "Jumbo Chest";
		else if (type == ChestsType.Epic)
			return "Epic Chest";
		else if (type == ChestsType.Legendary)
			return "Legendary Chest";

		return string.Empty;
	}

	public void UpdateStarterPack()
	{
		if (isViewOpen && marketView != null)
		{
			int remainingTime = starterPackInstance.GetRemainingExpiryTimeOfPack();

			// The pack is removed when none exists or its remaining time is zero or negative.
			if (starterPackInstance.currentStarterPack != null && remainingTime > 0)
			{
				marketView.UpdateStarterPack(starterPackInstance.currentStarterPack, remainingTime);
			}
			else//remove if the time is over
			{
				marketView.RemoveStarterPack();
			}
		}
	}

	public void PurchaseStarterPack()
	{
		if (starterPackInstance.currentStarterPack != null && !starterPackInstance.currentStarterPack.IsPurchased)
		{
			Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
			starterPackInstance.InitiateCurrentPackPurchase();
		}
	}

    /// <summary>
    /// Passed to cChestOpen as the close callback, so each opened pending chest shows the market
    /// again, waits 2 seconds and opens the next one. The chain ends when the list is empty.
    /// </summary>
    public void AddPendingChestCR()
    {
        EnableViewActive();
        StartCoroutine(PendingChestOpenCR());
    }

	private IEnumerator PendingChestOpenCR()
	{
		yield return new WaitForSeconds(2f);
    	OpenPendingPurchasedChest();
	}

	private void OpenPendingPurchasedChest()
	{
		List<mChest> pendingChestsList = Singleton<cMasterPrefs>.Instance.PendingChestsList;

		if (pendingChestsList.Count > 0)
		{
			DisableViewActive();

			mChest chestObj = pendingChestsList[0];

			Singleton<cChestOpen>.Instance.Open(chestObj, AddPendingChestCR);

			// The shortened list is assigned back through the PendingChestsList property so
			// cMasterPrefs receives the change.
			pendingChestsList.Remove(chestObj);
			Singleton<cMasterPrefs>.Instance.PendingChestsList = pendingChestsList;
		}
		else
		{
			// With nothing left to open, both the market and HUD blockers are cleared.
			SetEnableBlocker(false);
			Singleton<cMainHud>.Instance.SetBlockerActive(false);
		}
	}
}
