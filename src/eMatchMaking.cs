using UnityEngine;


public class eMatchMaking : MonoBehaviour {

	// OnCloseBtn clicked.
	public void CloseButtonClicked() {
		// The back sound is played before CloseMatchMaking is called.
		Singleton<cGameAudio>.Instance.PlaySFX (kAudio.SFX.BackButtonSfx);
		Singleton<cMatchMaking>.Instance.CloseMatchMaking();
	}

	// OnChatButton clicked.
	public void ChatButtonClicked() {
	}

	// Chat screen close button clicked
	public void CloseChatDialog() {
	}
}
