// Stand-in for the Adjust SDK (com.adjust.sdk): prints each tracked event.
using UnityEngine;

namespace com.adjust.sdk
{
    public static class Adjust
    {
        /// <summary>
        /// Only logs the event; the Adjust SDK sends it on to its servers.
        /// </summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            string line = adjustEvent.eventToken + (adjustEvent.currency == null ? string.Empty : " revenue " + adjustEvent.revenue + " " + adjustEvent.currency);
            Debug.Log("[Adjust] " + line);
        }
    }

    public class AdjustEvent
    {
        internal string eventToken;
        internal double revenue;
        internal string currency;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }
    }
}
