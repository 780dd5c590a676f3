/*
 * Checks chest rules: the gem price for opening early, then free, word and victory chests played
 * through GameRun from a home screen seeded with saved prefs. Each scenario taps and waits, then
 * compares what the screens show with the saved PlayerPrefs and the cChest and cChestOpen state.
 * Chest slots are saved under keys ending in the slot index; the last test lays them out as free
 * 0–1, crown 2–3 and victory 4–7, and the victory tests read slot 4.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChestRulesTests
{
    /// <summary>
    /// Zero seconds costs nothing, 599 seconds (just under ten minutes) costs one gem and 1260
    /// seconds (21 minutes) costs two.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(599, 1)]
    [InlineData(1260, 2)]
    public void OpenNowCostsOneGemPerTenMinutesLeftAndAtLeastOne(int secondsLeft, int gems)
    {
        Assert.Equal(gems, Utils.GetGemsCountAgainstTime(secondsLeft));
    }

    [Fact]
    public void TheBonusChestShowsEveryCardThenTheSummaryPaysThePlayerAndRelocks()
    {
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700);
        // Copies held before opening, summed from the card list, to compare with the saved counts
        // afterwards.
        int cardsBefore = Singleton<cMasterPrefs>.Instance.CardList.Sum(c => c.NoOfCards);

        GameRun.Do("tap eRoomSelection.FreeChestClicked", "wait 2");
        cChestOpen opening = Singleton<cChestOpen>.Instance;
        // The first card shows at once, so the count starts at 1; the loop taps until the last
        // card is shown and one more tap brings the summary.
        Assert.Equal(1, opening.currentCount);
        while (opening.currentCount < opening.cardsCount) GameRun.Do("tap eChestOpen.NextCardClicked", "wait 1");
        GameRun.Do("tap eChestOpen.NextCardClicked", "wait 2");

        rChestOpen view = GameRun.Find<rChestOpen>();
        List<rChestOpenCard> summary = view.cardsSummaryParent.GetComponentsInChildren<rChestOpenCard>().ToList();
        Assert.Equal(opening.cardsCount, summary.Count(c => c.gameObject.activeSelf));
        // Resource cards are left out; each count text is parsed after its first character.
        int cardsWon = summary.Where(c => !c.isResourceCard).Sum(c => int.Parse(c.xCountTxt.text.Substring(1)));
        GameRun.Do("tap eChestOpen.NextCardClicked", "wait 2");

        Assert.Null(GameRun.Find<rChestOpen>());
        Assert.True(opening.wonCoins > 0);
        Assert.Equal(700 + opening.wonCoins, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
        Assert.Equal((700 + opening.wonCoins).ToString(), GameRun.Find<rMainHud>().totalCoins.text);
        // Counts are read from prefs by key and card id, so the copies won must have been saved,
        // not only kept in memory.
        Assert.Equal(cardsBefore + cardsWon, Singleton<cMasterPrefs>.Instance.CardList.Sum(c => PlayerPrefs.GetInt("KEY_CARDS_COUNT" + c.CardId, 0)));
        // Slot 0 is saved as Lock again with a timer just under four hours, and tapping it again
        // opens nothing.
        Assert.Equal("Lock", PlayerPrefs.GetString("KEY_CHEST_STATE0", ""));
        Assert.StartsWith("03h 59m", GameRun.Find<rRoomSelection>().freeChestTimeLeftTxt.text);

        GameRun.Do("tap eRoomSelection.FreeChestClicked", "wait 2");
        Assert.Null(GameRun.Find<rChestOpen>());
    }

    [Fact]
    public void TheWordChestTellsTheWordsStillNeededAndOpensAndResetsWhenFull()
    {
        // With 30 of the 75 words pending the chest stays shut and the dialog asks for 45 more;
        // with 80 the bar is capped at 75/75 and the chest opens.
        GameRun.LaunchHome("KEY_PENDING_CROWN_CHEST_WORDS_COUNT", 30);
        GameRun.Do("wait 4", "tap eRoomSelection.CrownChestClicked", "wait 1");
        Assert.Equal("Fill the bar by making 45 more words in matches", GameRun.Find<rInfoDialog>().bodyTxt.text);
        Assert.Null(GameRun.Find<rChestOpen>());

        GameRun.LaunchHome("KEY_PENDING_CROWN_CHEST_WORDS_COUNT", 80);
        GameRun.Do("wait 4");
        Assert.Equal("75/75", GameRun.Find<rRoomSelection>().crownChestBarTxt.text);
        GameRun.Do("tap eRoomSelection.CrownChestClicked", "wait 2");
        Assert.NotNull(GameRun.Find<rChestOpen>());
        Assert.Equal("Lock", PlayerPrefs.GetString("KEY_CHEST_STATE2", ""));
        // Opening resets slot 2's word count to 0; the -1 default would show a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("KEY_CHEST_WORDS_COUNT2", -1));
    }

    [Fact]
    public void AVictoryChestUnlocksOneAtATimeAndOpensNowForItsGems()
    {
        // Seeds 30 gems and two pending victory chests, a Silver one for room 1 and a Golden one
        // for room 2, shown as victory chests 0 and 1.
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_GEMS, 30,
            "KEY_PENDING_VICTORY_CHEST_ROOM_IDS_COUNT", 2, "KEY_PENDING_VICTORY_CHEST_ROOM_ID_0", 1, "KEY_PENDING_VICTORY_CHEST_ROOM_ID_1", 2,
            "KEY_PENDING_VICTORY_CHEST_TYPE_COUNT", 2, "KEY_PENDING_VICTORY_CHEST_TYPE_0", "Silver", "KEY_PENDING_VICTORY_CHEST_TYPE_1", "Golden");
        GameRun.Do("tap eRoomSelection.OpenChestClicked 0", "wait 1");
        rChestInfo info = GameRun.Find<rChestInfo>();
        Assert.True(info.openContainer.activeSelf);

        GameRun.Do("tap eChestInfo.StartUnlock", "wait 1");
        Assert.True(info.currentInProgressContainer.activeSelf);
        // The gem cost shown is the price of the time left on the chest now unlocking, and slot 4
        // holds it as Lock.
        int left = Singleton<cChest>.Instance.GetRemainingUnlockTime(Singleton<cChest>.Instance.GetVictoryChestAtIndex(0));
        Assert.Equal(Utils.GetGemsCountAgainstTime(left).ToString(), info.gemsCostTxt.text);
        Assert.Equal("Lock", PlayerPrefs.GetString("KEY_CHEST_STATE4", ""));
        GameRun.Do("tap eChestInfo.CloseClicked", "wait 1");
        Assert.True(GameRun.Find<rRoomSelection>().chestTimeBgs[0].activeSelf);
        // The closed dialog's clock stops turning.
        Quaternion pin = info.pin.localRotation;
        GameRun.Do("wait 3");
        Assert.Equal(pin, info.pin.localRotation);

        // While chest 0 unlocks, chest 1 shows the other-in-progress view; Open Now without enough
        // gems asks to go to the market, and Yes goes there.
        GameRun.Do("tap eRoomSelection.OpenChestClicked 1", "wait 1");
        Assert.True(GameRun.Find<rChestInfo>().otherInProgressContainer.activeSelf);
        GameRun.Do("tap eChestInfo.OpenNowClicked", "wait 1");
        Assert.Equal("Not Enough Diamonds", GameRun.Find<rCommonDialog>().title.text);
        GameRun.Do("tap cCommonDialog.YesButtonFunctionality", "wait 2");
        Assert.Equal(GameState.Market, Singleton<cGame>.Instance.gameState);

        GameRun.Do("tap cMainHud.SelectHomeButton", "wait 3", "tap eRoomSelection.OpenChestClicked 0", "wait 1");
        // Read just before paying, so the gems taken match the price for this remaining time.
        left = Singleton<cChest>.Instance.GetRemainingUnlockTime(Singleton<cChest>.Instance.GetVictoryChestAtIndex(0));
        GameRun.Do("tap eChestInfo.OpenNowClicked", "wait 2");
        Assert.Equal(30 - Utils.GetGemsCountAgainstTime(left), PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_GEMS, 0));
        Assert.NotNull(GameRun.Find<rChestOpen>());
        Assert.Equal("Empty", PlayerPrefs.GetString("KEY_CHEST_STATE4", ""));

        // Each tap comes while the shown card's bar is still filling; the bar still ends at the card's new count.
        cChestOpen opening = Singleton<cChestOpen>.Instance;
        while (opening.currentCount < opening.cardsCount) GameRun.Do("tap eChestOpen.NextCardClicked", "wait 0.7");
        // Each summary card is matched to its card by letter and by the rarity in the first word
        // of its name, and its bar shows copies held over CardMaxCount.
        GameRun.Do("tap eChestOpen.NextCardClicked", "wait 2");
        foreach (rChestOpenCard card in GameRun.Find<rChestOpen>().cardsSummaryParent.GetComponentsInChildren<rChestOpenCard>().Where(c => !c.isResourceCard))
            Assert.Equal(Singleton<cCards>.Instance.GetCard(card.letterLblTxt.text, System.Enum.Parse<CardType>(card.cardNameTxt.text.Split(' ')[0])).NoOfCards + "/" + card.CardMaxCount, card.barTxt.text);
    }

    [Fact]
    public void VictorySlotsShowTheirStateAndAnOpenChestOpensOnTap()
    {
        // Eight slots: free 0–1, crown 2–3, victory 4–7 as Open, Lock, Add and Empty; only locked
        // slots get an end time, one hour ahead.
        string[] types = { "Free", "Free", "Crown", "Crown", "Victory", "Victory", "Victory", "Victory" };
        string[] states = { "Lock", "Lock", "Lock", "Lock", "Open", "Lock", "Add", "Empty" };
        var prefs = new List<object> { "KEY_CHESTS_COUNT", 8 };
        for (int i = 0; i < 8; i++)
            prefs.AddRange(new object[] { "KEY_CHEST_TYPE" + i, types[i], "KEY_CHEST_STATE" + i, states[i], "KEY_CHEST_LEVEL" + i, "Silver",
                "KEY_CHEST_UNLOCK_END_TIME" + i, states[i] == "Lock" ? Utils.GetCurrentEpochTime() + 3600 : 0, "KEY_CHEST_ROOM_ID" + i, 1 });
        GameRun.LaunchHome(prefs.ToArray());

        rRoomSelection rooms = GameRun.Find<rRoomSelection>();
        // The four victory slots map to chestObjects 0–3: the Empty one is hidden, only the Lock
        // one shows its timer, and Open, Add and Empty read OPEN, UNLOCK and EMPTY.
        Assert.Equal(new[] { true, true, true, false }, rooms.chestObjects.Select(c => c.gameObject.activeSelf));
        Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 3 }.Select(i => rooms.chestTimeBgs[i].activeSelf));
        Assert.Equal(new[] { "OPEN", "UNLOCK", "EMPTY" }, new[] { 0, 2, 3 }.Select(i => rooms.chestStateTxts[i].text));

        // Tapping the Open slot goes straight to the card opening and saves the slot as Empty.
        GameRun.Do("tap eRoomSelection.OpenChestClicked 0", "wait 2");
        Assert.NotNull(GameRun.Find<rChestOpen>());
        Assert.Equal("Empty", PlayerPrefs.GetString("KEY_CHEST_STATE4", ""));
    }
}
