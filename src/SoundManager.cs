/*
 * Drives two AudioSources on one singleton object: one plays one-shot sound effects and the other
 * holds a single background track. Awake adds any source that is still null and loads both volumes
 * from PlayerPrefs, defaulting to 1. Clips maps SoundType values to clips for the type-based
 * overloads. Volume setters clamp to 0..1 and save to PlayerPrefs, while pause and stop methods
 * fade out with DOTween and then restore the earlier volume so the next playback is audible.
 */
using UnityEngine;
using DG.Tweening;

public class SoundManager : Singleton<SoundManager>
{
    public const string KEY_SOUND_VOLUME = "SoundVolume";
    public const string KEY_MUSIC_VOLUME = "MusicVolume";
    public Sound[] Clips;

    [HideInInspector]
    public AudioSource sfxEffect;
    [HideInInspector]
    public AudioSource bgAudio;
    private const float MAX_VOLUME_BG_SOUND = 1.0f;

    public override void Awake()
    {
        base.Awake();

        Init();
    }

    public void PlayOneShot(AudioClip clip)
    {
        sfxEffect.PlayOneShot(clip);
    }

    private void Init()
    {
        if (sfxEffect == null)
        {
            sfxEffect = gameObject.AddComponent<AudioSource>();
        }

        if (bgAudio == null)
        {
            bgAudio = gameObject.AddComponent<AudioSource>();
        }

        sfxEffect.volume = GetSFXSoundVolume();

        bgAudio.volume = GetBgMusicVolume();
    }

    public float GetBgMusicVolume()
    {
        return PlayerPrefs.GetFloat(KEY_MUSIC_VOLUME, 1f);
    }

    public float GetSFXSoundVolume()
    {
        return PlayerPrefs.GetFloat(KEY_SOUND_VOLUME, 1f);
    }

    /// <summary>
    /// Linear search that returns the clip of the first entry whose type matches, so with duplicate
    /// types the earliest entry wins; returns null when nothing matches.
    /// </summary>
    private AudioClip GetSoundByType(SoundType type)
    {
        foreach(var sound in Clips)
        {
            if (sound.type == type)
            {
                return sound.clip;
            }
        }

        return null;
    }

    public void PauseSound()
    {
        var currentvolume = sfxEffect.volume;
        // Fades over 2 seconds; the volume captured before the tween is written back after
        // pausing, so ResumeSound plays at the old level instead of silence.
        sfxEffect.DOFade(0, 2f).OnComplete(() =>
        {
            sfxEffect.Pause();
            sfxEffect.volume = currentvolume;
        });
    }

    public void StopSound()
    {
        var currentvolume = sfxEffect.volume;
        sfxEffect.DOFade(0, 2f).OnComplete(() =>
        {
            sfxEffect.Stop();
            sfxEffect.volume = currentvolume;
        });
    }

    public void ResumeSound()
    {
        sfxEffect.UnPause();
    }

    public void PlayOneShot(SoundType type)
    {
        var clip = GetSoundByType(type);
        // A type with no clip in Clips is skipped without a log.
        if (clip != null)
        {
            sfxEffect.PlayOneShot(clip);
        }
    }

    public void SetSFXSoundVolume(float value)
    {
        Debug.Log("SetSFXSoundVolume: " + value);
        // Clamps into 0..1, e.g. 1.5 becomes 1 and -0.2 becomes 0, and that clamped value is what
        // gets saved.
        value = value < 0f ? 0f : value;
        value = value > 1f ? 1f : value;

        sfxEffect.volume = value;

        PlayerPrefs.SetFloat(KEY_SOUND_VOLUME, value);
    }

    public void PauseBgMusic()
    {
        bgAudio.Pause();
    }

    public void ResumeBgMusic()
    {
        if (bgAudio != null)
        {
            bgAudio.UnPause();
        }
    }

    public void StopBgMusic()
    {
        var currentvolume = bgAudio.volume;
        // The background fade lasts 1 second, half the length of the sound-effect fades.
        bgAudio.DOFade(0, 1f).OnComplete(() =>
        {
            bgAudio.Stop();
            bgAudio.volume = currentvolume;
        });
    }

    /// <summary>
    /// Replaces whatever background clip was set and loops by default.
    /// </summary>
    public void PlayAudio(AudioClip clip, bool loop = true)
    {
        bgAudio.Stop();
        if (bgAudio == null)
        {
            Debug.Log("Null pointer...");
        }

        bgAudio.clip = clip;
        bgAudio.loop = loop;
        bgAudio.Play();
    }

    public void PlayAudio(SoundType type, bool loop = true)
    {
        var clip = GetSoundByType(type);
        // Logs and leaves the current background track untouched when the type has no clip.
        if (clip == null)
        {
            Debug.Log("Clip null. Please recheck...");
            return;
        }

        if (bgAudio == null)
        {
            Debug.Log("Null pointer...");
        }

        bgAudio.loop = loop;
        bgAudio.clip = clip;
        bgAudio.Play();
    }

    public void SetBgMusicVolume(float value)
    {
        Debug.Log("SetMusicVolume: " + value);
        value = value < 0f ? 0f : value;
        value = value > MAX_VOLUME_BG_SOUND ? MAX_VOLUME_BG_SOUND : value;

        bgAudio.volume = value;

        PlayerPrefs.SetFloat(KEY_MUSIC_VOLUME, value);
    }
}
