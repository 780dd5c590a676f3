/*
 * Button handlers for the profile dialog, each playing the back-button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class eUserProfile : MonoBehaviour
{
	public void FacebookButtonClicked()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
	}

	public void AchievementsButtonClicked()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
	}

	public void BattleLogsButtonClicked()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        // Destroys the profile at once, skipping the slide-out, before opening battle logs.
        cUserProfile.Instance.Destroy();
        cBattleLogs.Instance.Open(true);
	}

	public void CloseButtonClicked()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        cUserProfile.Instance.Close();
	}
}
