/*
 * Button handlers for the card info panel, forwarded to cCardInfo. Close is ignored while tutorial
 * mode is on.
 */
using UnityEngine;

public class eCardInfo : MonoBehaviour {

	public void Close () {
		if (Singleton<cTutorial>.Instance.isTutorialMode) {
			return;
		}
		Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.BackButtonSfx);
		Singleton<cCardInfo>.Instance.Close ();
	}

	public void UpgradeClicked () {
		Singleton<cTutorial>.Instance.DeactivateHand ();
		Singleton<cCardInfo>.Instance.UpgradeClicked ();
	}
}
