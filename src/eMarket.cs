/*
 * Market screen button handlers that forward close and starter-pack purchase clicks to the cMarket
 * singleton; close also plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class eMarket : MonoBehaviour
{

    public void CloseBtnClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cMarket>.Instance.Close();
    }

    public void PurchaseStarterPack()
    {
        Singleton<cMarket>.Instance.PurchaseStarterPack();

    }
}
