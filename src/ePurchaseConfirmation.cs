/*
 * Confirmation dialog button handlers: each plays the back-button sound, then forwards the
 * purchase or close click to the cPurchaseConfirmation singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ePurchaseConfirmation : MonoBehaviour 
{
	public void PurchaseBtnClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cPurchaseConfirmation>.Instance.PurchaseMarketItemClicked();
    }

    public void CloseClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cPurchaseConfirmation>.Instance.Close();

    }
}
