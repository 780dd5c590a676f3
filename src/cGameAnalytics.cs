/// <summary>
/// Thin wrapper that forwards events to the GameAnalytics SDK.
/// </summary>
public class cGameAnalytics
{
    public cGameAnalytics() {}

    /// <summary>
    /// The name goes as a design event; its parts are separated by ':', e.g. "GameStart:RoomNumber:3".
    /// </summary>
    public void LogEvent(string eventName)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);
    }
}
