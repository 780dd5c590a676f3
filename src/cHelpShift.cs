using Helpshift;

/// <summary>
/// Support through the Helpshift SDK: FAQs, a chat with support, and the count of unread support
/// replies shown on the room selection.
/// </summary>
public class cHelpShift : Singleton<cHelpShift>
{
    /// <summary>
    /// The SDK needs no set-up before use.
    /// </summary>
    public void Open()
    {
    }

    public void ShowChat()
    {
        HelpshiftSdk.ShowConversation();
    }

    public void ShowFaq()
    {
        HelpshiftSdk.ShowFAQs();
    }

    public void UpdateNotificationsCount()
    {
        Singleton<cRoomSelection>.Instance.UpdateHelpShiftNotification(HelpshiftSdk.RequestUnreadMessagesCount());
    }
}
