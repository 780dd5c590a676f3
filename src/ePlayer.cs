/*
 * Handles player-panel UI callbacks: closing plays the button sound and then closes the player
 * singleton, and a typed name is checked before it is stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class ePlayer : MonoBehaviour {

	public void CloseButtonClicked () {
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
		Singleton<cPlayer>.Instance.Close ();
	}

	public void InitialPlayerName(Text name) {
		if (name.text.Equals (string.Empty)) {
			Singleton<cRoomSelection>.Instance.SetError ("Please Enter Name");
		}
		else if(name.text.Length > 11)
		{
			Singleton<cRoomSelection>.Instance.SetError("Name too Long");
		}
		else {
			Singleton<cPlayer>.Instance.SetPlayerName(name.text);
			Singleton<cRoomSelection>.Instance.SetPlayerName(name.text);
		}
	}

}
