/*
 * Tests settings, rating, quit, stacked dialogs and pause or resume through the running game.
 * HelpshiftSdk and NotificationManager record their requests in an Asked list, which each test
 * clears just before the step it checks. The rating tests launch with three victories plus
 * pack-count and expiry prefs, as for a player who already saw the starter pack.
 */
using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Helpshift;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests
{
    static AudioSource Music()
    {
        // The music source is taken to be the first looping AudioSource under the game audio
        // object.
        return Singleton<cGameAudio>.Instance.GetComponentsInChildren<AudioSource>().First(source => source.loop);
    }

    [Fact]
    public void SettingsFromTheMainMenuFlipEachPrefShowItsMarkAndReachSupport()
    {
        GameRun.LaunchHome();
        GameRun.Do("tap eRoomSelection.SettingsClicked", "wait 1");
        rSettings settings = GameRun.Find<rSettings>();
        Assert.Equal(Application.version, settings.version.text);
        Assert.False(settings.musicOFF.activeSelf);

        GameRun.Do("tap eSettings.ToggleMusic", "tap eSettings.ToggleSfx", "tap eSettings.ToggleVibration", "tap eSettings.ToggleNotification");
        cMasterPrefs prefs = Singleton<cMasterPrefs>.Instance;
        // All four prefs start on, so one tap each turns every pref off and shows every OFF mark.
        Assert.False(prefs.Music || prefs.Sfx || prefs.Vibration || prefs.Notification);
        Assert.True(settings.musicOFF.activeSelf && settings.sfxOFF.activeSelf && settings.vibrationOFF.activeSelf && settings.notificationOFF.activeSelf);
        Assert.True(Music().mute);

        GameRun.Do("tap eSettings.ToggleMusic");
        Assert.False(Music().mute);
        // Turning music back on both unmutes the source and restarts playback.
        Assert.True(Music().isPlaying);

        HelpshiftSdk.Asked.Clear();
        GameRun.Do("tap eSettings.FAQClicked", "tap eRoomSelection.FeedbackClicked", "tap eSettings.CloseClicked", "wait 1");
        // Only calls starting with "Show" are compared, in order: the FAQ from settings, then the
        // conversation from feedback.
        Assert.Equal(new[] { "ShowFAQs", "ShowConversation" }, HelpshiftSdk.Asked.Where(asked => asked.StartsWith("Show")));
        Assert.Null(GameRun.Find<rSettings>());
    }

    [Fact]
    public void SettingsOpenDuringAMatchAndTheBackKeyClosesThem()
    {
        GameRun.LaunchHome();
        // The wait puts the match into play before settings open over the HUD.
        GameRun.Do("tap eRoomInfo.RoomSelected @rRoomInfo#0", "wait 10", "tap eHud.SettingsClicked", "wait 1", "tap eSettings.ToggleSfx");
        Assert.True(GameRun.Find<rSettings>().sfxOFF.activeSelf);
        Assert.False(Singleton<cMasterPrefs>.Instance.Sfx);

        // Back closes settings and leaves the match in GamePlay.
        GameRun.Do("back", "wait 1");
        Assert.Null(GameRun.Find<rSettings>());
        Assert.Equal(GameState.GamePlay, Singleton<cGame>.Instance.gameState);
    }

    /// <summary>A player who saw the starter pack in an earlier session and has won enough.</summary>
    static void LaunchAfterWins()
    {
        // The expiry of 2000000000 epoch seconds lies far ahead, so pack 0 is still unexpired.
        GameRun.LaunchHome(kMasterPrefs.KEY_RATE_US_VICTORY_COUNT, 3, kMasterPrefs.KEY_PACKS_COUNT, 1, kMasterPrefs.KEY_PACK_EXPIRE_END_TIME + 0, 2000000000);
    }

    [Fact]
    public void AfterEnoughWinsTheMainMenuAsksForARatingAndAHighOneIsNotAskedAgain()
    {
        LaunchAfterWins();
        rRateUs rateUs = GameRun.Find<rRateUs>();
        Assert.Equal(kRateUs.KEY_RATE_HEADING, rateUs.rateUsHeading.text);

        // Four stars counts as a high rating: the dialog closes and RateUsCompleted is set.
        GameRun.Do("tap eRateUs.StarClickedClicked 4", "tap eRateUs.RateUsClicked", "wait 1");
        Assert.Null(GameRun.Find<rRateUs>());
        Assert.True(Singleton<cMasterPrefs>.Instance.RateUsCompleted);

        // Three more wins, then the next launch keeps its prefs.
        PlayerPrefs.SetInt(kMasterPrefs.KEY_RATE_US_VICTORY_COUNT, 3);
        // Reloading the scene without GameRun.Launch keeps the prefs, including the victory count
        // set back to 3, so only RateUsCompleted can keep the dialog away.
        PlayerLoop.Restart();
        SceneManager.LoadScene("GamePlay");
        GameRun.Do("wait 15");
        Assert.NotNull(GameRun.Find<rRoomSelection>());
        Assert.Null(GameRun.Find<rRateUs>());
    }

    [Fact]
    public void ALowRatingOffersTheFeedbackWhoseEmailReachesSupport()
    {
        LaunchAfterWins();
        // One star swaps the rating dialog for the feedback dialog instead of closing it.
        GameRun.Do("tap eRateUs.StarClickedClicked 1", "tap eRateUs.RateUsClicked");
        rRateUs rateUs = GameRun.Find<rRateUs>();
        Assert.False(rateUs.rateUsDialog.gameObject.activeSelf);
        Assert.True(rateUs.feedbackDialog.gameObject.activeSelf);

        HelpshiftSdk.Asked.Clear();
        GameRun.Do("tap eRateUs.EmailUsClicked", "wait 1");
        Assert.Contains("ShowConversation", HelpshiftSdk.Asked);
        Assert.Null(GameRun.Find<rRateUs>());
    }

    [Fact]
    public void TheBackKeyClosesTheTopDialogThenAsksToQuitAndYesQuits()
    {
        GameRun.LaunchHome();
        GameRun.Do("tap eRoomSelection.SettingsClicked", "wait 1", "back", "wait 1");
        Assert.Null(GameRun.Find<rSettings>());

        // With no dialog left, back asks to quit, and No leaves quitRequested false.
        GameRun.Do("back", "wait 1");
        Assert.Equal("Quit", GameRun.Find<rCommonDialog>().title.text);
        GameRun.Do("tap cCommonDialog.NoButtonFunctionality", "wait 1");
        Assert.False(Application.quitRequested);

        GameRun.Do("back", "wait 1", "tap cCommonDialog.YesButtonFunctionality");
        Assert.True(Application.quitRequested);
    }

    static string[] Dialogs()
    {
        return UnityEngine.Object.FindObjectsOfType<rCommonDialog>().Select(d => d.body.text).ToArray();
    }

    [Fact]
    public void ADialogThatAButtonOpensStaysAndTheDialogWhoseButtonWasPressedGoes()
    {
        GameRun.LaunchHome();
        cCommonDialog dialogs = Singleton<cCommonDialog>.Instance;
        // The Retry callback opens a second dialog. The pressed dialog must close after running
        // the callback, but the new one must stay.
        dialogs.Show("Retry", "failed", DialogButtonType.Retry, () => dialogs.Show("Retry", "failed again", DialogButtonType.Retry));
        GameRun.Do("wait 1", "tap cCommonDialog.OkButtonFunctionality", "wait 1");
        Assert.Equal(new[] { "failed again" }, Dialogs());
        GameRun.Do("tap cCommonDialog.OkButtonFunctionality", "wait 1");
        Assert.Empty(Dialogs());

        // Yes on the first confirmation opens the second, No on the second opens the third, and
        // back closes the third.
        dialogs.ShowConfirmationDialog("Sure?", "first", () => dialogs.ShowConfirmationDialog("Sure?", "second", null, () => dialogs.ShowConfirmationDialog("Sure?", "third")));
        GameRun.Do("wait 1", "tap cCommonDialog.YesButtonFunctionality", "wait 1");
        Assert.Equal(new[] { "second" }, Dialogs());
        GameRun.Do("tap cCommonDialog.NoButtonFunctionality", "wait 1");
        Assert.Equal(new[] { "third" }, Dialogs());
        GameRun.Do("back", "wait 1");
        Assert.Empty(Dialogs());
    }

    [Fact]
    public void PauseSavesThePrefsAndSchedulesTheFreeChestReminderResumeCancelsItAndCatchesUp()
    {
        GameRun.LaunchHome();
        GameRun.Do("tap eRoomSelection.SettingsClicked", "tap eSettings.ToggleMusic", "tap eSettings.CloseClicked", "wait 120");
        // After 120 seconds of play the chest time lies more than 60 seconds after now, so pause
        // has a future time to remind about.
        Assert.True(Singleton<cChest>.Instance.CurrentTime > Utils.GetCurrentEpochTime() + 60);

        NotificationManager.Asked.Clear();
        GameRun.Do("pause");
        // Pause writes the prefs file, where the music pref toggled off appears as a tab-separated
        // int entry with value 0.
        Assert.Contains("KEY_MUSIC\ti\t0", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
        // Pause makes two notification requests, the second a custom send.
        Assert.Equal(2, NotificationManager.Asked.Count);
        Assert.StartsWith("SendCustom", NotificationManager.Asked[1]);

        NotificationManager.Asked.Clear();
        GameRun.Do("resume");
        Assert.Equal(new[] { "CancelAll" }, NotificationManager.Asked);
        // Resume only cancels notifications and brings the chest time back to within two seconds
        // of now.
        Assert.InRange(Singleton<cChest>.Instance.CurrentTime - Utils.GetCurrentEpochTime(), -2, 2);

        GameRun.Do("tap eRoomSelection.SettingsClicked", "tap eSettings.ToggleNotification", "tap eSettings.CloseClicked", "wait 1");
        NotificationManager.Asked.Clear();
        GameRun.Do("pause");
        // With notifications turned off, pause cancels and schedules nothing.
        Assert.Equal(new[] { "CancelAll" }, NotificationManager.Asked);
    }
}
