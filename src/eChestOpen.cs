/*
 * Routes chest-opening screen input and animation-event callbacks to singletons. The home button
 * plays a sound and closes cResult, while the other methods pass straight to cChestOpen to advance
 * cards and to toggle the blocker and legendary-card particles.
 */
using UnityEngine;

public class eChestOpen : MonoBehaviour {
    public void HomeButtonClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BackButtonSfx);
        Singleton<cResult>.Instance.Close();
    }

	/// <summary>
	/// Unlike the button handlers, advancing to the next card plays no sound effect.
	/// </summary>
	public void NextCardClicked(){
		Singleton<cChestOpen>.Instance.ScreenTapped ();
	}

    public void EnableGatherParticleForLegendaryCardEvent()
    {
        Singleton<cChestOpen>.Instance.SetGatherParticleForLegendaryCard(true);
    }

    public void DisableGatherParticleForLegendaryCardEvent()
    {
        Singleton<cChestOpen>.Instance.SetGatherParticleForLegendaryCard(false);
    }

    public void EnableBlastParticleForLegendaryCardEvent()
    {
        Singleton<cChestOpen>.Instance.EnableBlastParticleForLegendaryCard(true);
    }

    public void EnableTailedSpinParticleForLegendaryCardEvent()
    {
        Singleton<cChestOpen>.Instance.EnableTrailedSpinParticleForLegendaryCard(true);
        // Reports the legendary trail as completed in the same call, right after enabling the spin
        // particle.
        this.LegendaryCardTrailCompletedEvent();
    }

    public void DisableBlockerEvent()
    {
        Singleton<cChestOpen>.Instance.SetEnableBlocker(false);
    }

    public void LegendaryCardTrailCompletedEvent()
    {
        Singleton<cChestOpen>.Instance.LegendaryCardTrailCompleted();
    }
}
