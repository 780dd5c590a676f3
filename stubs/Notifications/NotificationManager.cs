// Stand-in for Assets.SimpleAndroidNotifications: records and prints each notification it is asked to send or cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<string> Asked = new List<string>();

        public static void CancelAll()
        {
            Record("CancelAll");
        }

        /// <summary>
        /// Nothing is scheduled or shown here; the call is only recorded and printed, whereas the
        /// real plugin posts an Android notification after Delay.
        /// </summary>
        public static int SendCustom(NotificationParams notificationParams)
        {
            Record("SendCustom " + notificationParams.Id + " in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
            return notificationParams.Id;
        }

        static void Record(string line)
        {
            Asked.Add(line);
            Debug.Log("[Notifications] " + line);
        }
    }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound;
        public bool Vibrate;
        public bool Light;
        public string LargeIcon;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
    }

    public enum NotificationIcon { Message }
}
