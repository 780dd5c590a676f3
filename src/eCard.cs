/*
 * Button handlers on a card object. Each plays its sound, then passes this object's rCardItem to
 * the matching cCards method. UnselectCard plays no sound and passes no item.
 */
using UnityEngine;

public class eCard : MonoBehaviour {

	public void CardClicked () {
		Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.CardSelect);
		rCardItem rItem = this.gameObject.GetComponent<rCardItem>();
		Singleton<cCards>.Instance.CardClicked(rItem);
	}

	public void UpgradeClicked () {
		Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.GeneralMenuSound);
		rCardItem rItem = this.gameObject.GetComponent<rCardItem>();
		Singleton<cCards>.Instance.UpgradeClicked(rItem);
	}

	public void InfoClicked () {
		Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.GeneralMenuSound);
		rCardItem rItem = this.gameObject.GetComponent<rCardItem>();
		Singleton<cCards>.Instance.InfoClicked(rItem);
	}

	public void UnselectCard () {
		Singleton<cCards>.Instance.UnselectCard();
	}
}
