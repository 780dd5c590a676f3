/*
 * Opens a settings dialog through the view stack, grows it from zero scale with a 0.3 second
 * tween, and shows an "off" marker for each of four preferences read from cMasterPrefs. Open must
 * run first, since it sets settingsRef and masterPrefsRefs, which every other method reads. Close
 * plays a menu sound and shrinks the panel back to zero. Only after that does it destroy the panel
 * and turn room-selection particles back on, undoing the switch-off done in Open.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary> This class handles the settings window. </summary>
public class cSettingsView
{
    private rSettings settingsRef;
    private cMasterPrefs masterPrefsRefs;

    /// <summary> Opens the settings window. </summary>
    public void Open(bool isOpenFromGamePlay)
    {
        Singleton<cRoomSelection>.Instance.SetParticleEnable(false);

        // Close is handed to the view stack as this view's close callback, so closing from there
        // runs the same exit animation.
        GameObject go = Singleton<cViewStack>.Instance.CreateView("Settings", Close, ViewScreenType.Dialog, Layer.Medium, false);
        settingsRef = go.GetComponent<rSettings>();
        // The panel starts at zero scale so that PlayInitialAnimation can grow it from nothing to
        // full size.
        settingsRef.parent.localScale = Vector3.zero;
        masterPrefsRefs = Singleton<cMasterPrefs>.Instance;
        Initialize(isOpenFromGamePlay);
        PlayInitialAnimation();
    }

    public void PlayInitialAnimation()
    {
        Sequence sq = DOTween.Sequence();
        sq.Append(settingsRef.parent.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
        sq.Play();
    }

    public void Initialize(bool isOpenFromGamePlay)
    {
        settingsRef.musicText.text = "MUSIC";
        settingsRef.vibrationText.text = "VIBRATION";
        settingsRef.sfxText.text = "SFX";
        settingsRef.notificationText.text = "NOTIFICATION";
        SetMusic();
        SetSfx();
        SetVibration();
        SetNotification();
        // The label shows Application.version, the version set in the Unity player settings.
        settingsRef.version.text = Application.version;
    }

    /// <summary>
    /// The overlay is the inverse of the preference: when Music is false, musicOFF becomes active.
    /// The other three Set methods follow the same rule for their own preference and overlay.
    /// </summary>
    public void SetMusic()
    {
        if (masterPrefsRefs.Music)
        {
            settingsRef.musicOFF.SetActive(false);
        }
        else
        {
            settingsRef.musicOFF.SetActive(true);
        }
    }

    public void SetSfx()
    {
        if (masterPrefsRefs.Sfx)
        {
            settingsRef.sfxOFF.SetActive(false);
        }
        else
        {
            settingsRef.sfxOFF.SetActive(true);
        }
    }

    public void SetVibration()
    {
        if (masterPrefsRefs.Vibration)
        {
            settingsRef.vibrationOFF.SetActive(false);
        }
        else
        {
            settingsRef.vibrationOFF.SetActive(true);
        }
    }

    public void SetNotification()
    {
        if (masterPrefsRefs.Notification)
        {
            settingsRef.notificationOFF.SetActive(false);
        }
        else
        {
            settingsRef.notificationOFF.SetActive(true);
        }
    }

    public void PlayExitAnimation()
    {
        Sequence sq = DOTween.Sequence();
        // DestryObject is appended as a callback, so it runs only after the 0.3 second shrink ends
        // and the panel stays visible for the whole exit animation.
        sq.Append(settingsRef.parent.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack)).AppendCallback(DestryObject);
        sq.Play();
    }

    /// <summary> Closes the settings window. </summary>
    public void Close()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        PlayExitAnimation();
    }

    private void DestryObject()
    {
        // settingsRef sits on the object made in Open, so this removes the whole dialog instance.
        Object.Destroy(settingsRef.gameObject);

        Singleton<cRoomSelection>.Instance.SetParticleEnable(true);
    }
}
