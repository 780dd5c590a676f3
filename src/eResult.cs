/*
 * Forwards clicks from result-screen buttons, and an animation-finished event, to the cResult
 * singleton, which does the actual work; the home button first plays the menu sound and hides the
 * tutorial hand before closing.
 */
using UnityEngine;

public class eResult : MonoBehaviour 
{
	public void HomeButtonClicked()
	{
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Singleton<cTutorial>.Instance.DeactivateHand();
		Singleton<cResult>.Instance.Close();
	}

	public void RematchButtonClicked()
	{
		Singleton<cResult>.Instance.PlayerRequestRematch();
	}

	public void StatsButtonClicked()
	{
		Singleton<cResult>.Instance.PlayStatsShowAnimation();
	}

	public void UsedWordsButtonClicked()
	{
		Singleton<cResult>.Instance.ShowUsedWordsPanel();
	}

	public void AllWordsButtonClicked()
	{
		Singleton<cResult>.Instance.ShowAllWordsPanel();
	}

	public void StatsScreenOpenAnimCompleted()
	{
		// Turns the stats-opening animation flag off once that animation reports it has finished.
		Singleton<cResult>.Instance.SetStatOpenAnimEnable(false);
	}
}
