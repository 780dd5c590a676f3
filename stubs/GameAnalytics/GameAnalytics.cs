// Stand-in for the GameAnalytics SDK: prints each design event.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("[GameAnalytics] " + eventName);
        }
    }
}
