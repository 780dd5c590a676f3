/*
 * Routes HUD button clicks to the cHud, cSettings and cPlayer singletons and does no work itself.
 * Open and show actions play the button-press sound first. The two hide handlers play no sound,
 * and the dialog OK button plays the back sound instead. Profile clicks are ignored while
 * cTutorial reports tutorial mode.
 */
using UnityEngine;

public class eHud : MonoBehaviour
{
    public void LeaveGameClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cHud>.Instance.ResignGame();
    }

    public void SettingsClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cSettings>.Instance.Open(true);
    }

    public void ChatClicked()
    {
        Singleton <cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cHud>.Instance.ShowChatMessages();
    }

    public void HideChat()
    {
        Singleton<cHud>.Instance.HideChatMessages();
    }

    public void EmoticonBtnClicked()
    {
        Singleton <cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cHud>.Instance.ShowEmoticonPopup();
    }

    public void HideEmoticonPopup()
    {
        Singleton<cHud>.Instance.HideEmoticonPopup();
    }

    public void PlayerProfileClicked()
    {
        // Profile panels stay closed during the tutorial; true here and false in
        // OpponentProfileClicked select which profile Open shows.
        if (!Singleton<cTutorial>.Instance.isTutorialMode)
        {
            Singleton<cPlayer>.Instance.Open(true);
        }
    }

    public void OpponentProfileClicked()
    {
        if (!Singleton<cTutorial>.Instance.isTutorialMode)
        {
            Singleton<cPlayer>.Instance.Open(false);
        }
    }

    public void RotateBoardClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cHud>.Instance.RotateBoard();
    }

    public void OkButtonClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cHud>.Instance.HideInternetDialog();
    }

}
