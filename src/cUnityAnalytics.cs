using System.Collections.Generic;

/// <summary>
/// Thin wrapper that forwards custom events to Unity Analytics.
/// </summary>
public class cUnityAnalytics
{
    public cUnityAnalytics() {}

    public void LogEvent(string eventName, Dictionary<string, object> data)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, data);
    }

    public void LogEvent(string eventName)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(eventName);
    }
}
