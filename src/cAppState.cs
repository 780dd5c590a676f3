using UnityEngine;

/// <summary>
/// Answers the application events that eAppState reports: launch, pause, resume and quit.
/// </summary>
public class cAppState : Singleton<cAppState>
{
    /// <summary>
    /// Starts the game; loading opens everything else.
    /// </summary>
    public void Launched()
    {
        Singleton<cLoading>.Instance.Open();
    }

    /// <summary>
    /// Notes the network time, so the time in the background can be counted on resume, and
    /// writes the prefs, since the app may be killed while paused.
    /// </summary>
    public void Paused()
    {
        Singleton<cNetwork>.Instance.NetworkTimeOnGamePause();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The background time must be computed before the game reads it.
    /// </summary>
    public void Resumed()
    {
        Singleton<cNetwork>.Instance.NetworkTimeOnGameResume();
        Singleton<cGame>.Instance.GameResume();
    }

    /// <summary>
    /// Back key on the room selection: quits only on Yes.
    /// </summary>
    public void QuitConfirmation()
    {
        Singleton<cCommonDialog>.Instance.ShowConfirmationDialog("Quit", "Do you want to quit the game?", Quit, null);
    }

    private void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Replaces the pending reminders with new ones while the app is in the background.
    /// </summary>
    public void SetLocalNotification()
    {
        Singleton<cLocalNotification>.Instance.Open();
    }
}
