/*
 * Exercises the character and prop market through the running game. The first test buys a hat with
 * coins through a confirm dialog, shares a screenshot and checks the prefs after going home. The
 * second test scrolls the market by setting the content position between the drag start and end
 * taps. It then checks that a preview reverted for sharing leaves only one character shown and is
 * not confirmed again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FiendsMarketTests
{
    [Fact]
    public void BuyingAHatSpendsItsCoinsOwnsItKeepsItEquippedAndSharesTheScreen()
    {
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700, kMasterPrefs.KEY_PLAYER_LEVEL, 2);
        GameRun.Do("tap cMainHud.SelectFiendsMarket", "wait 2", "tap cFiendsMarket.HatsButtonClicked", "wait 1");
        // Index 1 is the hat priced at 200, so buying it from 700 coins leaves 500.
        rFiendsPropItem hat = Object.FindObjectsOfType<rFiendsPropItem>()[1];
        Assert.Equal("200", hat.costLbl.text);
        Assert.True(hat.priceBtn.activeSelf);

        GameRun.Do("tap cFiendsMarket.PurchasePropClicked @rFiendsPropItem#1", "wait 1");
        Assert.Equal("CONFIRM", GameRun.Find<rCommonDialog>().title.text);
        GameRun.Do("tap cCommonDialog.YesButtonFunctionality", "wait 2");
        Assert.Equal("500", GameRun.Find<rMainHud>().totalCoins.text);
        Assert.False(hat.priceBtn.activeSelf);
        Assert.True(hat.selectTick.gameObject.activeSelf);

        // Share hands over a picture of the screen.
        string screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        // The old screenshot is deleted first, so the read below can only find a file that this
        // share wrote.
        File.Delete(screenshot);
        GameRun.Do("tap cFiendsMarket.ShareClicked", "wait 2");
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(screenshot)[..4]);

        GameRun.Do("tap cMainHud.SelectHomeButton", "wait 3");
        // Reading the prefs after going home checks that ownership and the equipped hat outlive
        // the market screen.
        Assert.Equal(1, PlayerPrefs.GetInt(kMasterPrefs.KEY_PROP_ID + 12, 0));
        Assert.Equal(1, PlayerPrefs.GetInt(kMasterPrefs.KEY_HEADWEAR_INDEX, -1));
        Assert.Equal(500, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
    }

    /// <summary>The finger moves the market's list so that item i stands at the centre, and lifts.</summary>
    static void ScrollTo(rFiendsMarket market, int i)
    {
        GameRun.Do("tap cFiendsMarket.StartDrag");
        // Items are taken as 270 units apart, so item i is centred when the content is shifted
        // left by 270·i from the centre marker; for example, i = 2 gives center.x − 540.
        market.scrollContent.localPosition = new Vector3(market.center.position.x - 270 * i, 0, 0);
        GameRun.Do("tap cFiendsMarket.EndDrag", "wait 1");
    }

    [Fact]
    public void APreviewRevertedForSharingLeavesNothingOfItOnTheNextCharacterPicked()
    {
        GameRun.LaunchHome();
        GameRun.Do("tap cMainHud.SelectFiendsMarket", "wait 2");
        rFiendsMarket market = GameRun.Find<rFiendsMarket>();
        ScrollTo(market, 1);
        GameRun.Do("tap cFiendsMarket.ShareClicked", "wait 1", "tap cCommonDialog.YesButtonFunctionality", "wait 2");
        ScrollTo(market, 2);
        // Exactly one character may be active after the second scroll, so nothing of the item 1
        // preview stays visible.
        Assert.Single(market.fiendsList, f => f.gameObject.activeSelf);

        // A previewed hat: after the revert the owned character shares as it is, without asking again.
        GameRun.Do("tap cFiendsMarket.HatsButtonClicked", "wait 1", "tap cFiendsMarket.ShareClicked", "wait 1", "tap cCommonDialog.YesButtonFunctionality", "wait 2",
            "tap cFiendsMarket.FiendsButtonClicked", "wait 1");
        ScrollTo(market, 0);
        GameRun.Do("tap cFiendsMarket.ShareClicked", "wait 1");
        // No dialog here means the owned character at item 0 is shared as it is, without the
        // confirm that a preview needs.
        Assert.Null(GameRun.Find<rCommonDialog>());
    }
}
