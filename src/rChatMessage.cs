/*
 * Inspector link to the Text that shows one chat message.
 */
using UnityEngine;
using UnityEngine.UI;

public class rChatMessage : MonoBehaviour
{
    public Text chatMessageText;
}
