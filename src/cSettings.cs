/*
 * Runs the settings screen. Open creates a new cSettingsView, and each toggle flips one stored
 * preference in cMasterPrefs and then asks the view to refresh that control. Music also mutes or
 * unmutes game audio at once. The toggles use settingView, so Open must run before any of them.
 */
using UnityEngine;

public class cSettings : Singleton<cSettings>
{
	private cSettingsView settingView;
	bool isOpen;

	public void Open(bool isOpenFromGamePlay)
	{
		settingView = new cSettingsView();
		isOpen = true;
		settingView.Open(isOpenFromGamePlay);
	}

	public void UnlockAllLevels()
	{
		Singleton<cLevelProgression>.Instance.SetMaxLevel();
	}

	public void ToggleMusic()
	{
		Singleton<cMasterPrefs>.Instance.Music = !Singleton<cMasterPrefs>.Instance.Music;
		if(Singleton<cMasterPrefs>.Instance.Music)
			Singleton<cGameAudio>.Instance.UnMuteMusic();
		else
			Singleton<cGameAudio>.Instance.MuteMusic();
		
		settingView.SetMusic();
	}

	public void ToggleSfx()
	{
		Singleton<cMasterPrefs>.Instance.Sfx = !Singleton<cMasterPrefs>.Instance.Sfx;
		settingView.SetSfx();
	}

	public void ToggleVibration()
	{
		Singleton<cMasterPrefs>.Instance.Vibration = !Singleton<cMasterPrefs>.Instance.Vibration;
		settingView.SetVibration();
	}

	public void ToggleNotification()
	{
		Singleton<cMasterPrefs>.Instance.Notification = !Singleton<cMasterPrefs>.Instance.Notification;
		settingView.SetNotification();
	}

	public void FAQClicked(){
		Singleton<cHelpShift>.Instance.ShowFaq();
	}

	public void Close()
	{
		// isOpen is set only by Open, so Close does nothing until Open has run at least once.
		if(isOpen)
			settingView.Close();
	}
}
