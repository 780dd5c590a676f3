/*
 * Checks three launch paths: a first launch that logs in, joins the lobby and starts the tutorial;
 * a later launch whose saved coins, gems and economy rooms fill the main menu; and an offline
 * launch that keeps showing the no-internet dialog. Each test drives the game through GameRun and
 * reads state from singletons and found screens.
 */
using System;
using PlayFab;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchLogsInJoinsTheLobbyAndBeginsTheTutorial()
    {
        GameRun.Launch();
        GameRun.Do("wait 15");

        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Assert.Equal(ClientState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
        Assert.Equal((int)TutorialState.tutorialStartPromptIntro, Singleton<cTutorial>.Instance.tutorialSteps);
        Assert.Equal(GameState.GamePlay, Singleton<cGame>.Instance.gameState);
        Assert.Null(GameRun.Find<rLoading>());
    }

    [Fact]
    public void LaterLaunchOpensTheMainMenuFromThePrefsAndTheEconomy()
    {
        // LaunchHome takes key/value pairs, so coins 700 and gems 40 are stored and must show as
        // the texts "700" and "40".
        GameRun.LaunchHome(kMasterPrefs.KEY_TOTAL_COINS, 700, kMasterPrefs.KEY_TOTAL_GEMS, 40);

        rMainHud hud = GameRun.Find<rMainHud>();
        Assert.Equal("700", hud.totalCoins.text);
        Assert.Equal("40", hud.totalGems.text);
        rRoomSelection rooms = GameRun.Find<rRoomSelection>();
        // The expected prize and trophies come from the first economy room rather than fixed
        // numbers, so the test follows the loaded economy data.
        mRoom first = Singleton<cEconomyReader>.Instance.RoomList[0];
        Assert.Equal(first.Prize.ToString(), rooms.roomList[0].prize.text);
        Assert.Equal("+" + first.TrophiesWon, rooms.roomList[0].trophiesWinText.text);
        Assert.True(rooms.roomList[6].locked.activeSelf);
    }

    [Fact]
    public void WithoutInternetTheDialogReloadsTheSceneAndChecksAgain()
    {
        // The variable is cleared in the finally block, so a failing assert does not leave later
        // tests offline.
        Environment.SetEnvironmentVariable("OFFLINE", "1");
        try
        {
            GameRun.Launch();
            GameRun.Do("wait 2");
            Assert.Equal("No Internet", GameRun.Find<rCommonDialog>().title.text);

            // Tapping OK reloads and checks again, so with the variable still set the same dialog
            // returns and login never happens.
            GameRun.Do("tap cCommonDialog.OkButtonFunctionality", "wait 2");
            Assert.Equal("No Internet", GameRun.Find<rCommonDialog>().title.text);
            Assert.False(PlayFabClientAPI.IsClientLoggedIn());
        }
        finally
        {
            Environment.SetEnvironmentVariable("OFFLINE", null);
        }
    }
}
