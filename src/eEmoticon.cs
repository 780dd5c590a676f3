/*
 * On click, passes its inspector-set emotIconId to the HUD to show that emoticon.
 */
using UnityEngine;

public class eEmoticon : MonoBehaviour
{
    public int emotIconId;
    public void EmotIconClicked()
    {
        Singleton<cHud>.Instance.ShowPlayerEmoticon(this.emotIconId);
    }
}
