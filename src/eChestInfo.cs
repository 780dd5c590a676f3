/*
 * Forwards the chest info panel's button clicks to the cChestInfo singleton, playing the
 * back-button sound effect before each call.
 */
using UnityEngine;

public class eChestInfo : MonoBehaviour {

	public void StartUnlock(){
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cChestInfo>.Instance.StartUnlockClicked();
	}

	public void OpenNowClicked(){
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cChestInfo>.Instance.OpenNowClicked();
	}

    public void PurchaseMarketChestClicked() {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cChestInfo>.Instance.PurchaseMarketChestClicked();
    }

    public void CloseClicked(){
        // In tutorial mode closing is ignored entirely, so neither the sound nor cChestInfo.Close
        // runs.
        if (Singleton<cTutorial>.Instance.isTutorialMode)
        {
            return;
        }
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cChestInfo>.Instance.Close();
	}
}
