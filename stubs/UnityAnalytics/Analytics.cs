// Stand-in for Unity Analytics (UnityEngine.Analytics): prints each custom event with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = customEventName + (eventData == null ? string.Empty : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            Debug.Log("[Analytics] " + line);
            // Always Ok and nothing is sent; Unity's can return errors like TooManyItems.
            return AnalyticsResult.Ok;
        }
    }
}
