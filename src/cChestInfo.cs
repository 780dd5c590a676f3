/*
 * Shows a chest-details popup for either a market pack or a room victory chest. Both public Open
 * overloads lead into the private Open, which looks up chest metadata, falls back to fixed
 * defaults when none is found, and hands the result to a newly created view. The button handlers
 * act on the chest, tutorial and price that Open stored, so they expect Open to have run first.
 * Close drops the view and, for non-market chests only, re-enables room particles and may reopen
 * the victory chest at the saved index.
 */
using System;
using UnityEngine;

public class cChestInfo : Singleton<cChestInfo> {
    public cChestInfoView chestInfoView;
    private mChest currentChestObj;
    private cChest chestInstance;
    private bool isMarketChest = false;
    private int marketChestPrice = 0;
    private rMarketItem selectedMarketItemRefs;
    private cTutorial tutorialInstance = null;
    /// <summary>
    /// -1 means no victory chest index; Close resets it to -1 after using it.
    /// </summary>
    private int victoryChestIndex = -1;

    public void Open(rMarketItem marketItemRef)
    {
        selectedMarketItemRefs = marketItemRef;
        mChest marketChest = new mChest();
        tutorialInstance = Singleton<cTutorial>.Instance;
        marketChest.State = mChest.ChestState.Open;
        marketChest.RoomId = marketItemRef.packID;
        // A market chest is always built as an already Open victory chest, using the pack ID as
        // its room.
        marketChest.Type = mChest.ChestType.Victory;
        // The bundle ID text is parsed as the chest level number; int.Parse throws if it is not an
        // integer.
        marketChest.Level = (mChest.ChestLevel) int.Parse(marketItemRef.packBundleID);
        // The price comes from the text of the gem price label, so that label must hold a plain
        // integer.
        this.marketChestPrice = int.Parse(marketItemRef.packGemsPrice.text);
        this.Open(marketChest, this.marketChestPrice, true);
    }

    public void Open(mChest chestObj, int _victoryChestIndex = -1)
    {
        this.victoryChestIndex = _victoryChestIndex;
        // Passes price 0 and not-market, so Close will restore particles and may reopen the chest
        // at this index.
        this.Open(chestObj, 0, false);
    }

    private void Open(mChest chestObj, int _marketChestPrice = 0, bool _isMarketChest = false)
    {
        this.isMarketChest = _isMarketChest;
        this.tutorialInstance = Singleton<cTutorial>.Instance;
        // Particles are turned off for every chest, but Close turns them back on only for
        // non-market chests.
        Singleton<cRoomSelection>.Instance.SetParticleEnable(false);
        this.chestInstance = Singleton<cChest>.Instance;
        this.chestInfoView = new cChestInfoView();
        this.currentChestObj = chestObj;
        // Metadata is looked up by the chest type object for this type and level plus the room ID.
        mChestMetaData chestMetaData = Singleton<cGameMetaData>.Instance.GetChestMetaData(this.chestInstance.GetChestsTypeObject(this.currentChestObj.Type, this.currentChestObj.Level), this.currentChestObj.RoomId);
        if (chestMetaData == null)
        {
            chestMetaData = this.GetChestMetaData();
        }
        this.chestInfoView.Open(chestObj, chestMetaData, _marketChestPrice, this.isMarketChest);
        // Ticks once right away so the view is refreshed as soon as it opens.
        this.Tick();
    }

    /// <summary>
    /// Fallback metadata: 50 to 100 coins and 6 cards, with the type object matching the current
    /// chest.
    /// </summary>
    private mChestMetaData GetChestMetaData()
    {
        mChestMetaData chestMetaData = new mChestMetaData();
        chestMetaData.CoinsMin = 50;
        chestMetaData.CoinsMax = 100;
        chestMetaData.NoOfCards = 6;
        chestMetaData.Type = this.chestInstance.GetChestsTypeObject(this.currentChestObj.Type, this.currentChestObj.Level);
        return chestMetaData;
    }

    public void Tick()
    {
        if (this.chestInfoView != null)
        {
            this.chestInfoView.Tick();
        }
    }

    public void StartUnlockClicked()
    {
        Singleton<cChest>.Instance.StartUnLockVictoryChest(this.currentChestObj);
        if (this.tutorialInstance.isTutorialMode)
        {
            this.tutorialInstance.DeactivateHand();
            this.tutorialInstance.ExecuteTutorialNextStep();
        }
    }

    public void OpenNowClicked()
    {
        if (this.tutorialInstance.isTutorialMode)
        {
            this.tutorialInstance.DeactivateHand();
        }
        // Does nothing unless some victory chest is already unlocking.
        if (this.chestInstance.startedVictoryChest != null)
        {
            bool isNewOpen = false;
            // Defaults to the remaining time of the chest that is unlocking. When the popup shows
            // a different chest, that chest's force-open time is used instead and the flag marks
            // it as a new open.
            int timeOfForceOpenVictoryChest = this.chestInstance.GetRemainingUnlockTime(this.chestInstance.startedVictoryChest);
            mChest chestObj = this.chestInstance.startedVictoryChest;
            if (this.currentChestObj != this.chestInstance.startedVictoryChest)
            {
                timeOfForceOpenVictoryChest = this.chestInstance.GetTimeOfForceOpenVictoryChest(this.currentChestObj);
                chestObj = this.currentChestObj;
                isNewOpen = true;
            }
            // A time of zero or less leaves the handler with no action.
            if (timeOfForceOpenVictoryChest > 0)
            {
                int gemsCountAgainstTime = Utils.GetGemsCountAgainstTime(timeOfForceOpenVictoryChest);
                if (Singleton<cPlayer>.Instance.GetGems() >= gemsCountAgainstTime)
                {
                    if (isNewOpen)
                    {
                        // A different chest is first marked as started, then opened with gems, and
                        // only in that case is the popup closed.
                        this.chestInstance.ForceMarkVictoryChestStarted(chestObj);
                    }
                    this.chestInstance.OpenChestWithGems(chestObj);
                    if (isNewOpen)
                    {
                        this.Close();
                    }
                }
                else
                {
                    Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Diamonds", "Do you want to purchase Diamonds?", CurrencyType.Diamonds, new cCommonDialog.CallBackDelegate(this.OpenMarket), new cCommonDialog.CallBackDelegate(this.NoClicked), 280f, 0f);
                }
            }
        }
    }

    public void OpenMarket()
    {
        this.Close();
        Singleton<cAnalytics>.Instance.LogEvent("GemsMarketOpen:Sender:", "Dialog");
        Singleton<cMainHud>.Instance.SelectShopButton(MarketType.Gems);
    }

    public void NoClicked()
    {
    }

    public void PurchaseMarketChestClicked()
    {
        int num = this.marketChestPrice;
        bool flag = false;
        // Affordability is checked before Close, so the popup closes either way but the purchase
        // runs only with enough gems.
        if (num <= Singleton<cPlayer>.Instance.GetGems())
        {
            flag = true;
        }
        this.Close();
        if (flag)
        {
            Singleton<cMarket>.Instance.PurchaseChestCallback(this.selectedMarketItemRefs, this.currentChestObj);
        }
    }

    public void Close()
    {
        this.chestInfoView.Close();
        this.chestInfoView = null;
        if (!this.isMarketChest)
        {
            Singleton<cRoomSelection>.Instance.SetParticleEnable(true);
            if (this.victoryChestIndex != -1)
            {
                mChest victoryChestAtIndex = Singleton<cChest>.Instance.GetVictoryChestAtIndex(this.victoryChestIndex);
                // Reopens the chest at the saved index only if it still exists and is in the Open
                // state.
                if ((victoryChestAtIndex != null) && (victoryChestAtIndex.State == mChest.ChestState.Open))
                {
                    Singleton<cRoomSelection>.Instance.VictoryChestClicked(this.victoryChestIndex);
                }
                this.victoryChestIndex = -1;
            }
        }
    }
}
