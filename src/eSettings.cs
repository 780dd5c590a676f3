using UnityEngine;

// This script attached on input panel of Settings Scene and control all the user input related functions of settings panel
public class eSettings : MonoBehaviour 
{
    /// <summary>
    /// Triggers when user clicked on Music button
    /// </summary>
    public void ToggleMusic()
    {
        // The click sound plays before the toggle, so its volume follows the sfx setting as it was
        // before this click.
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cSettings>.Instance.ToggleMusic();
    }

    /// <summary>
    /// Triggers when user clicked on sound button
    /// </summary>
    public void ToggleSfx()
    {
        // Plays before toggling, so turning sound back on follows the old sfx setting for this
        // click.
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cSettings>.Instance.ToggleSfx();
    }

    /// <summary>
    /// Triggers when user clicked on vibration button
    /// </summary>
    public void ToggleVibration()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cSettings>.Instance.ToggleVibration();
    }

    public void ToggleNotification()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cSettings>.Instance.ToggleNotification();
    }

    /// <summary>
    /// Triggers when user clicked on leave button
    /// </summary>  
    public void CloseClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        // The settings controller handles closing, which plays its own menu sound as well.
        Singleton<cSettings>.Instance.Close();       
    }

    public void FAQClicked()
    {
        // Logs every FAQ click to the Unity console.
        Debug.Log("FAQClicked");
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        Singleton<cSettings>.Instance.FAQClicked();       
    }
}
