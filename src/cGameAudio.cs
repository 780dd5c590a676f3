using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the sound effects and the looping music. Clips are loaded from Resources by their
/// kAudio name. The Sfx and Music settings are read at each play, since the settings screen only
/// flips the prefs.
/// </summary>
public class cGameAudio : Singleton<cGameAudio>
{
    private AudioSource sfxSource;
    private AudioSource musicSource;
    private Coroutine fadeCoroutine;

    /// <summary>
    /// Seconds a FadeMusic takes to reach its level.
    /// </summary>
    private const float FADE_TIME = 0.5f;

    public void Open()
    {
        sfxSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
    }

    public void PlaySFX(kAudio.SFX sfx)
    {
        if (Singleton<cMasterPrefs>.Instance.Sfx)
        {
            sfxSource.PlayOneShot(Resources.Load<AudioClip>(sfx.ToString()));
        }
    }

    /// <summary>
    /// The sound of a cell joining the word being dragged. selectedCount is the number of cells
    /// selected before this one; every cell sounds the same.
    /// </summary>
    public void PlayOneShotSelectCell(int selectedCount)
    {
        if (Singleton<cMasterPrefs>.Instance.Sfx)
        {
            sfxSource.PlayOneShot(Resources.Load<AudioClip>("SelectCell"));
        }
    }

    /// <summary>
    /// After delay, plays the sound every interval seconds for duration seconds: the tick of a
    /// counter going up.
    /// </summary>
    public void PlaySoundAfterTime(kAudio.SFX sfx, float delay, float duration, float interval)
    {
        StartCoroutine(PlaySoundAfterTimeCR(sfx, delay, duration, interval));
    }

    private IEnumerator PlaySoundAfterTimeCR(kAudio.SFX sfx, float delay, float duration, float interval)
    {
        yield return new WaitForSeconds(delay);
        for (float time = 0; time < duration; time += interval)
        {
            PlaySFX(sfx);
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Starts the track at full volume. With music off, the track is kept for UnMuteMusic. The
    /// track already playing is not restarted.
    /// </summary>
    public void PlayMusic(kAudio.BackgroundMusic music)
    {
        StopFade();
        musicSource.volume = 1f;
        AudioClip clip = Resources.Load<AudioClip>(music.ToString());
        if (musicSource.clip == clip && musicSource.isPlaying)
        {
            return;
        }
        musicSource.clip = clip;
        if (Singleton<cMasterPrefs>.Instance.Music)
        {
            musicSource.mute = false;
            musicSource.Play();
        }
        else
        {
            musicSource.Stop();
        }
    }

    /// <summary>
    /// Moves the music volume to level (0 to 1): 0.4 under a dialog, 0 when a match is found,
    /// 1 back on the room selection.
    /// </summary>
    public void FadeMusic(float level)
    {
        StopFade();
        fadeCoroutine = StartCoroutine(FadeMusicCR(level));
    }

    private IEnumerator FadeMusicCR(float level)
    {
        float startVolume = musicSource.volume;
        for (float time = 0; time < FADE_TIME; time += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(startVolume, level, time / FADE_TIME);
            yield return null;
        }
        musicSource.volume = level;
        fadeCoroutine = null;
    }

    private void StopFade()
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
            fadeCoroutine = null;
        }
    }

    public void MuteMusic()
    {
        musicSource.mute = true;
    }

    /// <summary>
    /// Also starts the kept track when music was off when it was asked for.
    /// </summary>
    public void UnMuteMusic()
    {
        musicSource.mute = false;
        if (musicSource.clip != null && !musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }
}
