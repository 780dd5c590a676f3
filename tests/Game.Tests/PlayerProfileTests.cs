/*
 * Tests the player's own screens through the running game: the first-run name panel and its
 * checks, the profile stats and battle log built from prefs, the XP, coin and gem info bubbles,
 * and the room carousel. Prefs are passed at launch as key, value pairs. Keys for each log entry
 * are suffixed with the log index and, for board letters, also with the tile index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerProfileTests
{
    [Fact]
    public void NamePanelRefusesAnEmptyOrLongNameAndKeepsAGoodOne()
    {
        // This uses Launch rather than LaunchHome, so KEY_CANVAS_NAME is not preset and the name
        // panel shows.
        GameRun.Launch(kMasterPrefs.KEY_IS_TUTORIAL_COMPLETED, 1);
        GameRun.Do("wait 15", "tap cMainHud.SelectHomeButton", "wait 3");
        rRoomSelection rooms = GameRun.Find<rRoomSelection>();
        Assert.True(rooms.startSetting.activeInHierarchy);
        GameRun.Do("type rRoomSelection.startSetting \"\"", "tap ePlayer.InitialPlayerName rRoomSelection.startSetting");
        Assert.Equal("Please Enter Name", rooms.error.text);
        // The twelve-letter name is refused as too long and the nine-letter one below is accepted,
        // so the limit lies between those lengths.
        GameRun.Do("type rRoomSelection.startSetting Lexicographe", "tap ePlayer.InitialPlayerName rRoomSelection.startSetting");
        Assert.Equal("Name too Long", rooms.error.text);
        Assert.True(rooms.startSetting.activeInHierarchy);

        GameRun.Do("type rRoomSelection.startSetting Wordsmith", "tap ePlayer.InitialPlayerName rRoomSelection.startSetting");
        GameRun.Do("wait 1");
        Assert.Equal("Wordsmith", rooms.playerName.text);
        Assert.False(rooms.startSetting.activeInHierarchy);
        Assert.Equal("Wordsmith", PlayerPrefs.GetString(kMasterPrefs.KEY_PLAYER_NAME, ""));
        // Accepting a name sets KEY_CANVAS_NAME to 1, the same pref that LaunchHome presets.
        Assert.Equal(1, PlayerPrefs.GetInt(kMasterPrefs.KEY_CANVAS_NAME, 0));
    }

    [Fact]
    public void ProfileShowsTheStatsAndBattleLogsFromThePrefs()
    {
        string letters = "QUARTZENIGMASOLV";
        var prefs = new List<object>
        {
            kMasterPrefs.KEY_GAMES_WON, 6, kMasterPrefs.KEY_GAMES_LOST, 3, kMasterPrefs.KEY_GAMES_DRAW, 1,
            kMasterPrefs.KEY_WIN_PERCENTAGE, 60, kMasterPrefs.KEY_LONGEST_WORD, "QUARTZ", kMasterPrefs.KEY_FAVORITE_WORD, 42,
            kMasterPrefs.KEY_ACCURACY, 80, kMasterPrefs.KEY_PLAYER_TROPHIES, 250, kMasterPrefs.KEY_PLAYER_LEVEL, 3,
            kMasterPrefs.KEY_BATTLE_LOGS_COUNT, 1, kMasterPrefs.KEY_BATTLE_LOG_RESULT + 0, "WON",
            kMasterPrefs.KEY_BATTLE_LOG_PLAYER_NAME + 0, "Wordsmith", kMasterPrefs.KEY_BATTLE_LOG_PLAYER_SCORE + 0, 31,
            kMasterPrefs.KEY_BATTLE_LOG_OPPONENT_NAME + 0, "NounNinja", kMasterPrefs.KEY_BATTLE_LOG_OPPONENT_SCORE + 0, 18,
        };
        // The key is built by string concatenation, so log 0 and tile 15 give the key followed by
        // "015". There are sixteen letters, one for each tile.
        for (int i = 0; i < 16; i++) prefs.AddRange(new object[] { kMasterPrefs.KEY_BATTLE_LOG_BOARD_LETTERS + 0 + i, letters[i].ToString() });
        GameRun.LaunchHome(prefs.ToArray());
        GameRun.Do("tap eRoomSelection.PlayerPictureClicked", "wait 1");

        rUserProfile profile = GameRun.Find<rUserProfile>();
        // Total games is not stored as a pref: 10 is the sum of 6 won, 3 lost and 1 draw.
        Assert.Equal("10", profile.totalGamesCount.text);
        Assert.Equal("6", profile.winCount.text);
        Assert.Equal("60", profile.winPercentageCount.text);
        Assert.Equal("42", profile.favoriteCount.text);
        Assert.Equal("QUARTZ", profile.longestWordCount.text);
        Assert.Equal("80", profile.accuracyCount.text);
        Assert.Equal("250", profile.trophies.text);
        Assert.Equal("3", profile.level.text);

        GameRun.Do("tap eUserProfile.BattleLogsButtonClicked", "wait 1");
        Assert.False(GameRun.Find<rBattleLog>().noBattleLogExist.gameObject.activeInHierarchy);
        // Single over the rows whose parent is active checks that exactly one log entry is shown.
        rBattleLogRow row = Object.FindObjectsOfType<rBattleLogRow>().Single(r => r.parentObj.activeInHierarchy);
        // A stored "WON" is shown as "Victory".
        Assert.Equal("Victory", row.titleTxt.text);
        Assert.Equal("Wordsmith", row.playerName.text);
        Assert.Equal("31", row.playerScoreTxt.text);
        Assert.Equal("NounNinja", row.opponentName.text);
        Assert.Equal("18", row.opponentScoreTxt.text);
        Assert.Equal(letters, string.Concat(row.boardLetters.Select(t => t.text)));
    }

    [Fact]
    public void InfoBubblesShowTheirTextsAndCloseOnATap()
    {
        GameRun.LaunchHome();
        GameRun.Do("tap cMainHud.ShowXpInfoDialog", "wait 1");
        rInfoDialog bubble = GameRun.Find<rInfoDialog>();
        Assert.Equal(kInfoDialog.XP_BODY, bubble.bodyTxt.text);
        GameRun.Do("tap cMainHud.ShowCoinInfoDialog", "wait 1");
        Assert.Equal(kInfoDialog.COINS_BODY, bubble.bodyTxt.text);
        GameRun.Do("tap cMainHud.ShowGemsInfoDialog", "wait 1");
        Assert.Equal(kInfoDialog.GEMS_BODY, bubble.bodyTxt.text);
        // An open bubble has a y scale of 1, and the tap below collapses it to 0.
        Assert.Equal(1f, bubble.transform.localScale.y);

        GameRun.Do("touch 0 0", "wait 1");
        Assert.Equal(0f, bubble.transform.localScale.y);
    }

    [Fact]
    public void DraggingTheCarouselFocusesTheNextRoomAndItsBackgroundButALockedRoomCannotBePlayed()
    {
        GameRun.LaunchHome(kMasterPrefs.KEY_PLAYER_TROPHIES, 120);
        rBackground background = GameRun.Find<rBackground>();
        // Room 0's background shows at start, and moving to the next item swaps in background 1.
        Assert.Equal("roomBackgroundsSprite0", background.background.sprite.name);

        GameRun.Do("tap eRoomSelection.StartDrag", "tap cRoomSelection.MoveToNextItem", "wait 1", "tap eRoomSelection.EndDrag", "wait 3");
        Assert.Equal("roomBackgroundsSprite1", background.background.sprite.name);
        rRoomSelection rooms = GameRun.Find<rRoomSelection>();
        // With 120 trophies room 1 stays locked and its button is off. The first room's button is
        // off too once it loses focus, so no match starts and no HUD exists.
        Assert.True(rooms.roomList[1].locked.activeSelf);
        Assert.False(rooms.roomList[1].roomButton.interactable);
        Assert.False(rooms.roomList[0].roomButton.interactable);
        Assert.Equal(GameState.RoomSelection, Singleton<cGame>.Instance.gameState);
        Assert.Null(GameRun.Find<rHud>());
    }
}
