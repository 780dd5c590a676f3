/*
 * UI event hooks that forward drag start, drag end, buy and close to cChat. Only close plays a
 * sound.
 */
using UnityEngine;

public class eChat : MonoBehaviour {

	public void StartDrag () {
		Singleton<cChat>.Instance.StartDrag ();
	}

	public void EndDrag () {
		Singleton<cChat>.Instance.EndDrag ();
	}

	public void BuyChatPacked () {
		Singleton<cChat>.Instance.BuyChatPack ();
	}

	public void Close () {
		Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.BackButtonSfx);
		Singleton<cChat> .Instance.Close ();
	}
}
