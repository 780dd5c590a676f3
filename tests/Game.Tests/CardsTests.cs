/*
 * Plays card upgrades and XP levelling through GameRun: each test seeds saved prefs as key/value
 * pairs, starts at the home screen, taps and waits, then checks the text shown and the prefs
 * saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CardsTests
{
    [Fact]
    public void UpgradingACardSpendsCopiesAndCoinsAndItsXPRaisesThePlayerLevel()
    {
        // Seeds 700 coins, 3 copies of card 1 and 19 XP; the checks below show the upgrade takes 2
        // copies and 5 coins (700 to 695) and gives 2 XP (19 to 21), enough for player level 2.
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700, kMasterPrefs.KEY_CARDS_COUNT + 1, 3, kMasterPrefs.KEY_PLAYER_XP, 19);
        GameRun.Do("tap cMainHud.SelectCardsButton", "wait 3", "tap eCard.CardClicked @rCardItem#0", "tap eCard.UpgradeClicked @rCardItem#0", "wait 1");
        // The analytics record of the upgrade is what the game prints.
        TextWriter console = System.Console.Out;
        // Output is restored in the finally so a failing tap cannot leave later tests printing
        // into this writer.
        StringWriter printed = new StringWriter();
        System.Console.SetOut(printed);
        try { GameRun.Do("tap eCardInfo.UpgradeClicked @rCardInfo", "wait 1"); }
        finally { System.Console.SetOut(console); }
        Assert.Contains("[Analytics] Card Upgrade Room=1, Rarity=Common", printed.ToString());
        GameRun.Do("tap cCardUpgrade.ScreenTapped", "wait 1", "tap cCardUpgrade.ScreenTapped", "wait 4");

        rCardItem card = Object.FindObjectsOfType<rCardItem>().First(item => item.dataModel.CardId == 1);
        Assert.Equal("LEVEL 2", card.levelText.text);
        // After the upgrade one copy is left, shown against the 4 of the next level.
        Assert.Equal("1/4", card.progressText.text);
        rMainHud hud = GameRun.Find<rMainHud>();
        Assert.Equal("695", hud.totalCoins.text);
        Assert.Equal("2", hud.totalLevel.text);
        Assert.Equal(2, PlayerPrefs.GetInt(kMasterPrefs.KEY_CARD_LEVEL + 1, 0));
        Assert.Equal(2f, PlayerPrefs.GetFloat(kMasterPrefs.KEY_CARD_SCORE + 1, 0f));
        Assert.Equal(1, PlayerPrefs.GetInt(kMasterPrefs.KEY_CARDS_COUNT + 1, 0));
        Assert.Equal(21, PlayerPrefs.GetInt(kMasterPrefs.KEY_PLAYER_XP, 0));
        Assert.Equal(2, PlayerPrefs.GetInt(kMasterPrefs.KEY_PLAYER_LEVEL, 0));
    }

    [Fact]
    public void TheLevelRisesToTheLastLevelWhoseTotalXPIsReachedAndStopsAtTheLast()
    {
        // 75 XP opens at level 3 with 5 XP shown toward the next 100.
        GameRun.LaunchHome(kMasterPrefs.KEY_PLAYER_XP, 75);
        rMainHud hud = GameRun.Find<rMainHud>();
        Assert.Equal("3", hud.totalLevel.text);
        Assert.Equal("5/100", hud.totalXp.text);

        // Far more XP than the table holds: the level stops at the last entry and the bar shows
        // that level's XPPerLevel as full.
        Singleton<cPlayer>.Instance.AddXP(100000);
        Singleton<cLevelProgression>.Instance.CheckForLevelUp();
        mLevel last = Singleton<cEconomyReader>.Instance.LevelProgressList.Last();
        Assert.Equal(last.ID.ToString(), hud.totalLevel.text);
        Assert.Equal(last.XPPerLevel + "/" + last.XPPerLevel, hud.totalXp.text);
        Assert.Equal(last.ID, PlayerPrefs.GetInt(kMasterPrefs.KEY_PLAYER_LEVEL, 0));
    }
}
