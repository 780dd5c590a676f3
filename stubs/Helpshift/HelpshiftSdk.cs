// Stand-in for the Helpshift support SDK: records and prints each screen asked for; there are never unread messages.
using System.Collections.Generic;
using UnityEngine;

namespace Helpshift
{
    public static class HelpshiftSdk
    {
        public static readonly List<string> Asked = new List<string>();

        public static void ShowFAQs()
        {
            Record("ShowFAQs");
        }

        public static void ShowConversation()
        {
            Record("ShowConversation");
        }

        public static int RequestUnreadMessagesCount()
        {
            Record("RequestUnreadMessagesCount");
            return 0;
        }

        static void Record(string line)
        {
            Asked.Add(line);
            Debug.Log("[Helpshift] " + line);
        }
    }
}
