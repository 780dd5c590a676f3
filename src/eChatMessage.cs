/*
 * On click, sends its stored chatMessage string, not the label text, to the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class eChatMessage : MonoBehaviour
{

    public string chatMessage;
    public Text chatMessageText;
    public void ChatMessageClicked()
    {
        Singleton<cHud>.Instance.ShowPlayerChatMessage(this.chatMessage);
    }
}
