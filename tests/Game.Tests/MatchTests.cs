using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    /// <summary>A later launch that picks the first room and waits until the match against the computer has begun.</summary>
    static void StartComputerMatch()
    {
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700, kMasterPrefs.KEY_PLAYER_TROPHIES, 100, kMasterPrefs.KEY_WINNING_STREAK, 3);
        GameRun.Do("tap eRoomInfo.RoomSelected @rRoomInfo#0", "wait 14");
    }

    static string Drag(IEnumerable<int> cells)
    {
        return "drag " + string.Join(" ", cells);
    }

    [Fact]
    public void AMatchAgainstTheComputerStakesScoresWordsAndEndsWithTheResultHomeAndLeaderboard()
    {
        StartComputerMatch();
        cGame game = Singleton<cGame>.Instance;
        cWordsBoard board = Singleton<cWordsBoard>.Instance;
        rHud hud = GameRun.Find<rHud>();
        Assert.True(game.isOfflineMode);
        Assert.Equal(GameState.GamePlay, game.gameState);
        Assert.Equal(690, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
        Assert.Equal(80, PlayerPrefs.GetInt(kMasterPrefs.KEY_PLAYER_TROPHIES, 0));
        Assert.Equal("YOUR TURN", hud.gameTimeLeft.text);

        string word = board.boardWordsDictionary.Keys.First();
        List<int> cells = game.GetTilesListOfWord(word).Select(tile => tile - 1).ToList();
        GameRun.Do(Drag(cells), "wait 1");
        Assert.Equal(board.boardWordsDictionary[word].ToString(), hud.playerPoints.text);
        Assert.Equal(new[] { word }, board.createdWordsList.Keys);

        GameRun.Do(Drag(cells), "wait 1");
        Assert.Equal(board.boardWordsDictionary[word].ToString(), hud.playerPoints.text);
        Assert.Single(board.createdWordsList);

        int[] row = Enumerable.Range(0, 16).Where(c => c % 4 < 2).Select(c => new[] { c, c + 1, c + 2 })
            .First(c => !board.boardWordsDictionary.ContainsKey(Spell(board, c)) && !board.boardWordsDictionary.ContainsKey(Spell(board, c.Reverse())));
        int wrong = Singleton<cPlayer>.Instance.player.WrongWordsCount;
        GameRun.Do(Drag(row), "wait 1");
        Assert.Equal(wrong + 1, Singleton<cPlayer>.Instance.player.WrongWordsCount);
        Assert.Single(board.createdWordsList);

        GameRun.Do("wait 25");
        Assert.Equal("OPPONENT'S TURN", hud.gameTimeLeft.text);
        GameRun.Do("wait 70");
        Assert.Equal("BLITZ ROUND", hud.gameTimeLeft.text);
        GameRun.Do("wait 30");

        // The computer's words scored (its lists are merged into one at the result).
        Assert.NotEmpty(board.opponentWordsList);
        Assert.Equal(board.opponentWordsList.Values.Sum().ToString(), hud.opponentPoints.text);

        int player = Singleton<cHud>.Instance.GetPlayerPoints(), opponent = Singleton<cHud>.Instance.GetOpponentPoints();
        string expected = player > opponent ? "YOU WIN" : player < opponent ? "YOU LOSE" : "DRAW";
        Assert.Equal(GameState.Result, game.gameState);
        Assert.Equal(expected, GameRun.Find<rResult>().resultTxt.text);
        Assert.Equal("1", GameRun.Find<rResult>().wordsCountTxt.text);

        GameRun.Do("tap eResult.HomeButtonClicked @rResult", "wait 3");
        Assert.Equal(GameState.RoomSelection, game.gameState);
        Assert.NotNull(GameRun.Find<rRoomSelection>());
        Assert.Equal(1, PlayerPrefs.GetInt(kMasterPrefs.KEY_BATTLE_LOGS_COUNT, 0));
        Assert.Equal(expected == "YOU WIN" ? "WON" : expected == "YOU LOSE" ? "LOST" : "DRAW", PlayerPrefs.GetString(kMasterPrefs.KEY_BATTLE_LOG_RESULT + 0, ""));
        string games = expected == "YOU WIN" ? kMasterPrefs.KEY_GAMES_WON : expected == "YOU LOSE" ? kMasterPrefs.KEY_GAMES_LOST : kMasterPrefs.KEY_GAMES_DRAW;
        Assert.Equal(1, PlayerPrefs.GetInt(games, 0));

        // The leaderboard holds this player alone, with the trophies the match reported.
        GameRun.Do("tap eRoomSelection.LeaderBoardClicked", "wait 1");
        rLeaderboardItem item = Assert.Single(Object.FindObjectsOfType<rLeaderboardItem>());
        Assert.Equal("1", item.rank.text);
        Assert.Equal(Singleton<cMasterPrefs>.Instance.PlayerName, item.name.text);
        Assert.Equal(PlayerPrefs.GetInt(kMasterPrefs.KEY_PLAYER_TROPHIES, 0).ToString(), item.trophies.text);
    }

    /// <summary>A timer stopped while paused ends its countdown, so the started one alone drains the clock.</summary>
    [Fact]
    public void ATimerStoppedWhilePausedCountsDownOnceWhenStartedAgain()
    {
        StartComputerMatch();
        cHud hud = Singleton<cHud>.Instance;
        hud.PauseGameTimer();
        hud.StopTimer();
        hud.StartGameTimer();
        float time = hud.GetPlayerGameTime();
        GameRun.Do("wait 2");
        Assert.Equal(time - 2, hud.GetPlayerGameTime());
    }

    /// <summary>
    /// The computer plays on its turns and in the blitz round, only words of the board that neither side has
    /// made, until its letter budget is spent.
    /// </summary>
    [Fact]
    public void TheComputerPlaysOnlyUnusedBoardWordsWithinItsLetterBudget()
    {
        StartComputerMatch();
        cWordsBoard board = Singleton<cWordsBoard>.Instance;
        string[] used = board.boardWordsDictionary.Keys.Where((w, i) => i % 2 == 0).ToArray();
        foreach (string w in used) board.createdWordsList.Add(w, board.boardWordsDictionary[w]);
        Singleton<_BriroTor.Core.cEngine>.Instance.SetEngineMaxLetter(10);

        GameRun.Do("wait 100");

        List<string> computer = board.opponentWordsList.Keys.Concat(board.opponentWordsListBlitzMode.Keys).ToList();
        Assert.NotEmpty(computer);
        Assert.All(computer, w => Assert.Contains(w, board.boardWordsDictionary.Keys));
        Assert.Empty(computer.Intersect(used));
        Assert.InRange(computer.Sum(w => w.Length), 3, 10);
    }

    static string Spell(cWordsBoard board, IEnumerable<int> cells)
    {
        return string.Concat(cells.Select(c => board.wordsTiles[c].Letter));
    }

    /// <summary>
    /// The opponent's result comes as the int of its own MatchResult, and is read back mirrored; the result
    /// screen then pays out: on a win the stake twice, the room's trophies and a victory chest, on a loss
    /// nothing back and the room's trophies lost, on a draw the stake and the trophies back.
    /// </summary>
    [Theory]
    [InlineData(MatchResult.PlayerLost, MatchResult.PlayerWon, "YOU WIN", 710, 130, 1)]
    [InlineData(MatchResult.PlayerWon, MatchResult.PlayerLost, "YOU LOSE", 690, 80, 0)]
    [InlineData(MatchResult.Draw, MatchResult.Draw, "DRAW", 700, 100, 0)]
    public void TheOpponentsResultIsMirroredAndPaidOut(MatchResult sent, MatchResult read, string text, int coins, int trophies, int chests)
    {
        StartComputerMatch();

        Singleton<cNetwork>.Instance.MatchResult((int)sent, (int)MatchResultType.PlayerTimeOver);
        GameRun.Do("wait 5");

        Assert.Equal(read, Singleton<cGame>.Instance.matchResult);
        Assert.Equal(text, GameRun.Find<rResult>().resultTxt.text);
        Assert.Equal(coins, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
        Assert.Equal(trophies, PlayerPrefs.GetInt(kMasterPrefs.KEY_PLAYER_TROPHIES, 0));
        Assert.Equal(chests, Singleton<cChest>.Instance.PendingVictoryChestRoomIDs.Count);
        Assert.Equal(0, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_GAMES, 0));
        Assert.Equal(3, PlayerPrefs.GetInt(kMasterPrefs.KEY_WINNING_STREAK, 0));
    }
}
