/*
 * Tests the shop screen through the running game: labels against the economy reader's data, footer
 * tabs swapping screens, coins and chests bought with gems, real-money gem and starter packs, and
 * the rewarded video. Each market test launches home with 700 coins and a gem count chosen for the
 * case, then taps items by index. Paid purchases depend on UnityPurchasing.SetNextPurchasePaid.
 * Without it the purchase fails with a dialog. With it the purchase waits in PendingPurchase until
 * a later frame validates it and grants it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MarketTests
{
    /// <summary>
    /// The gem count is the only thing that varies, so each caller decides what the player can
    /// afford.
    /// </summary>
    static void OpenMarket(int gems)
    {
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700, kMasterPrefs.KEY_TOTAL_GEMS, gems);
        GameRun.Do("tap cMainHud.SelectShopButton", "wait 2");
    }

    /// <summary>
    /// Searches only inside the given row, so indices count from that row's first item.
    /// </summary>
    static rMarketItem[] Items(GameObject row)
    {
        return row.GetComponentsInChildren<rMarketItem>();
    }

    [Fact]
    public void TheMarketShowsTheEconomyAndTheFooterTabsMoveBetweenScreens()
    {
        OpenMarket(40);

        rMarket market = GameRun.Find<rMarket>();
        cEconomyReader economy = Singleton<cEconomyReader>.Instance;
        Assert.Equal(economy.GemsMarketItems[1].Title, Items(market.GemsItems)[1].packTitle.text);
        Assert.Equal(economy.GemsMarketItems[1].Amount.ToString(), Items(market.GemsItems)[1].packAmount.text);
        // Coin packs are priced in gems, and the label shows the price cut to an int.
        Assert.Equal(((int)economy.CoinMarketItems[1].Price).ToString(), Items(market.CoinsItems)[1].packGemsPrice.text);
        Assert.Equal(economy.ChestMarketItems[0].Price[0].ToString(), Items(market.ChestsItems)[0].packGemsPrice.text);
        // The starter pack label is compared as text, and the pack must be visible with these
        // prefs.
        Assert.Equal(economy.StarterPacksList[0].PriceValue, market.starterPackRefs.priceTxt.text);
        Assert.True(market.starterPackRefs.gameObject.activeSelf);

        GameRun.Do("tap cMainHud.SelectCardsButton", "wait 2");
        Assert.Null(GameRun.Find<rMarket>());
        Assert.NotNull(GameRun.Find<rCardsView>());
        GameRun.Do("tap cMainHud.SelectFiendsMarket", "wait 2", "tap cMainHud.SelectHomeButton", "wait 2");
        Assert.Null(GameRun.Find<rFiendsMarket>());
        Assert.NotNull(GameRun.Find<rRoomSelection>());
    }

    [Fact]
    public void CoinsForGemsSpendTheGemsAndWithTooFewNothingIsBought()
    {
        OpenMarket(60);

        // Item 7 costs 50 gems. From 60 gems this leaves 10, and coins rise from 700 to 1250, so
        // the pack gives 550.
        GameRun.Do("tap eMarketItem.PurchaseMarketItem @rMarketItem#7", "wait 1");
        Assert.Equal("50", GameRun.Find<rPurchaseConfirmation>().costTxt.text);
        GameRun.Do("tap ePurchaseConfirmation.PurchaseBtnClicked", "wait 2");
        Assert.Equal("1250", GameRun.Find<rMainHud>().totalCoins.text);
        Assert.Equal(10, Singleton<cPlayer>.Instance.GetGems());

        // With only 10 gems left the same pack can't be afforded, so coins and gems in the prefs
        // stay unchanged.
        GameRun.Do("tap eMarketItem.PurchaseMarketItem @rMarketItem#7", "wait 1", "tap ePurchaseConfirmation.PurchaseBtnClicked", "wait 2");
        Assert.Equal(1250, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
        Assert.Equal(10, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_GEMS, 0));
    }

    [Fact]
    public void AChestForGemsSpendsTheGemsAndOpensTheChest()
    {
        OpenMarket(100);

        GameRun.Do("tap eMarketItem.PurchaseMarketItem @rMarketItem#0", "wait 1");
        // Item 0 is a chest priced at 60 gems, so after opening it the HUD shows 100 − 60 = 40.
        Assert.Equal("60", GameRun.Find<rChestInfo>().marketChestGemsCostTxt.text);
        GameRun.Do("tap eChestInfo.PurchaseMarketChestClicked", "wait 3");
        Assert.NotNull(GameRun.Find<rChestOpen>());
        Assert.Equal("40", GameRun.Find<rMainHud>().totalGems.text);
    }

    [Fact]
    public void AGemPackIsGrantedOnlyForAPaidPurchaseAfterItsReceiptIsValidated()
    {
        OpenMarket(40);

        GameRun.Do("tap eMarketItem.PurchaseMarketItem @rMarketItem#4", "wait 1");
        // No paid purchase was set up, so the store reports a failure and the gem count stays at
        // 40.
        Assert.Equal("Purchase Failed", GameRun.Find<rCommonDialog>().title.text);
        GameRun.Do("tap cCommonDialog.OkButtonFunctionality", "wait 1");
        Assert.Equal(40, Singleton<cPlayer>.Instance.GetGems());

        UnityPurchasing.SetNextPurchasePaid();
        GameRun.Do("tap eMarketItem.PurchaseMarketItem @rMarketItem#4");
        // Right after the tap the purchase is only pending, with no gems granted. The wait lets
        // validation finish, and then 500 gems are added to the 40.
        Assert.Single(Singleton<cMasterPrefs>.Instance.PendingPurchase);
        Assert.Equal(40, Singleton<cPlayer>.Instance.GetGems());
        GameRun.Do("wait 2");
        Assert.Empty(Singleton<cMasterPrefs>.Instance.PendingPurchase);
        Assert.Equal("540", GameRun.Find<rMainHud>().totalGems.text);
    }

    [Fact]
    public void APaidStarterPackGrantsItsCoinsGemsAndChestsAfterValidation()
    {
        OpenMarket(40);
        mStarterPack pack = Singleton<cStarterPack>.Instance.currentStarterPack;

        GameRun.Do("tap eMarket.PurchaseStarterPack @rMarket", "wait 1");
        Assert.Equal("Purchase Failed", GameRun.Find<rCommonDialog>().title.text);
        GameRun.Do("tap cCommonDialog.OkButtonFunctionality", "wait 1");
        Assert.False(pack.IsPurchased);

        UnityPurchasing.SetNextPurchasePaid();
        GameRun.Do("tap eMarket.PurchaseStarterPack @rMarket");
        Assert.Single(Singleton<cMasterPrefs>.Instance.PendingPurchase);
        Assert.Equal(700, Singleton<cPlayer>.Instance.GetCoins());
        // One frame is enough for validation to grant the pack's coins, gems and pending chests.
        PlayerLoop.RunFrame();
        Assert.True(pack.IsPurchased);
        Assert.Equal(700 + pack.CoinsCount, Singleton<cPlayer>.Instance.GetCoins());
        Assert.Equal(40 + pack.GemsCount, Singleton<cPlayer>.Instance.GetGems());
        Assert.Equal(pack.ChestXCount, Singleton<cMasterPrefs>.Instance.PendingChestsList.Count);
        // The pending chests then open by themselves within the wait.
        GameRun.Do("wait 3");
        Assert.NotNull(GameRun.Find<rChestOpen>());
    }

    [Fact]
    public void TheRewardedVideoAddsTheCoinsAndWithNoAdLoadedTellsThePlayer()
    {
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700);

        GameRun.Do("tap eRoomSelection.ShowVideo", "wait 3");
        Assert.Equal("1200", GameRun.Find<rMainHud>().totalCoins.text);

        // The first video added 500 coins. Of these two taps in a row, only one pays another 500,
        // giving 1700, and the other finds no ad and shows "Bad Ad".
        GameRun.Do("tap eRoomSelection.ShowVideo", "tap eRoomSelection.ShowVideo", "wait 3");
        Assert.Equal("Bad Ad", GameRun.Find<rCommonDialog>().title.text);
        Assert.Equal(1700, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
    }
}
