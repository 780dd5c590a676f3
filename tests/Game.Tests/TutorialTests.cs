/*
 * Plays the tutorial from first launch to completion and checks that a later launch skips it. It
 * also checks that the tutorial board scores only the traced word. The helpers build GameRun
 * commands from live state: the bubble tap that advances each step, the card the tutorial hand
 * points at, and the tile drag for a board word.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Every tutorial step in these tests advances by tapping the speech bubble on the first
    /// tutorial screen found.
    /// </summary>
    const string Bubble = "tap eTutorial.FiendSpeechBubbleClicked @rTutorial#0";

    /// <summary>
    /// Reads the tutorial message now on screen, which the asserts match against each step's
    /// wording.
    /// </summary>
    static string Said()
    {
        return GameRun.Find<rTutorial>().messageText.text;
    }

    /// <summary>The tap a player gives to the card the tutorial's hand points at.</summary>
    static string TapPointedCard(string method)
    {
        // The index counts only active cards, in the order FindObjectsOfType returns them, and
        // picks the card that is the hand's parent.
        var cards = Object.FindObjectsOfType<rCardItem>().Where(c => c.gameObject.activeInHierarchy).ToList();
        return "tap eCard." + method + " @rCardItem#" + cards.IndexOf(GameRun.Find<rTutorial>().hand.parent.GetComponent<rCardItem>());
    }

    /// <summary>The drag a player gives for a word of the board, tile by tile.</summary>
    static string DragWord(string word)
    {
        // Each tile number is lowered by one, so tiles 3 7 8 become "drag 2 6 7".
        return "drag " + string.Join(" ", Singleton<cGame>.Instance.GetTilesListOfWord(word).Select(t => t - 1));
    }

    [Fact]
    public void AFirstLaunchPlaysTheTutorialToItsEndAndALaterLaunchSkipsIt()
    {
        GameRun.Launch();
        GameRun.Do("wait 15");
        Assert.StartsWith("<color=#ffbe13ff>Welcome!</color>", Said());
        GameRun.Do(Bubble, "wait 3");
        Assert.True(GameRun.Find<rWordsBoard>().handImage.gameObject.activeSelf);
        // These four fixed drags, in this order, bring the player to 27 points before the match
        // prompt.
        GameRun.Do("drag 5 9 4", "wait 3", "drag 2 1 4", "wait 3", "drag 9 5 1 0", "wait 3", "drag 1 5 9 6 2", "wait 3");
        Assert.Contains("first match", Said());
        Assert.Equal("27", GameRun.Find<rHud>().playerPoints.text);

        // The match against the computer: 60 s with the tutorial's bet, paused for two bubbles.
        GameRun.Do(Bubble, "wait 15", Bubble, "wait 2");
        // Takes the first three keys the board dictionary yields, so which words are dragged
        // follows its enumeration order.
        foreach (string word in Singleton<cWordsBoard>.Instance.boardWordsDictionary.Keys.Take(3)) GameRun.Do(DragWord(word), "wait 1");
        Assert.True(int.Parse(GameRun.Find<rHud>().playerPoints.text) > 100);
        GameRun.Do("wait 35", Bubble, "wait 40");
        Assert.Equal("YOU WIN", GameRun.Find<rResult>().resultTxt.text);

        GameRun.Do("tap eResult.HomeButtonClicked @rResult#0", "wait 5");
        Assert.Contains("victory chests", Said());
        GameRun.Do(Bubble, "wait 5", "tap eRoomSelection.OpenChestClicked 0 @rRoomSelection#0", "wait 2",
            "tap eChestInfo.StartUnlock @rChestInfo#0", "wait 2", "tap eChestInfo.OpenNowClicked @rChestInfo#0", "wait 3");
        while (GameRun.Find<rChestOpen>() != null) GameRun.Do("tap eChestOpen.NextCardClicked @rChestOpen#0", "wait 2");
        Assert.Contains("level up", Said());

        GameRun.Do(Bubble, "wait 2", "tap cMainHud.SelectCardsButton", "wait 4");
        GameRun.Do(TapPointedCard("CardClicked"), "wait 1");
        GameRun.Do(TapPointedCard("UpgradeClicked"), "wait 1", "tap eCardInfo.UpgradeClicked @rCardInfo#0", "wait 3",
            "tap cCardUpgrade.ScreenTapped", "wait 1", "tap cCardUpgrade.ScreenTapped", "wait 2");
        Assert.Contains("increasing", Said());
        GameRun.Do(Bubble, "wait 4");
        Assert.Contains("another", Said());
        // Completion is saved only after the final bubble, so the flag is still false here and the
        // stored pref becomes 1 after the next tap.
        Assert.False(Singleton<cMasterPrefs>.Instance.IsTutorialCompleted);
        GameRun.Do(Bubble, "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt(kMasterPrefs.KEY_IS_TUTORIAL_COMPLETED, 0));

        // Restarting the loop and reloading the scene acts as a later launch that reads the same
        // saved prefs.
        PlayerLoop.Restart();
        SceneManager.LoadScene("GamePlay");
        GameRun.Do("wait 15", "tap cMainHud.SelectHomeButton", "wait 3");
        Assert.False(Singleton<cTutorial>.Instance.isTutorialMode);
        Assert.Null(GameRun.Find<rTutorial>());
        Assert.NotNull(GameRun.Find<rRoomSelection>());
    }

    [Fact]
    public void OnTheTutorialBoardOnlyTheTilesOfTheWordTheHandTracesTakeTouches()
    {
        GameRun.Launch();
        // "drag 2 1 4" is not the word the hand traces, so it scores nothing, while the traced
        // "drag 5 9 4" then gives 5.
        GameRun.Do("wait 15", Bubble, "wait 3", "drag 2 1 4", "wait 2");
        Assert.Equal("0", GameRun.Find<rHud>().playerPoints.text);
        GameRun.Do("drag 5 9 4", "wait 2");
        Assert.Equal("5", GameRun.Find<rHud>().playerPoints.text);
    }
}
