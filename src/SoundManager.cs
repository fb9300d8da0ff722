using UnityEngine;

/// <summary>
/// Plays the clips that Resources holds by name: sound effects, drag sounds and looping music, each on a source of its
/// own. Its object is made on first use and kept across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour
{
    static SoundManager instance;
    AudioSource sfx, drag, music;

    static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
                instance.sfx = instance.gameObject.AddComponent<AudioSource>();
                instance.drag = instance.gameObject.AddComponent<AudioSource>();
                instance.music = instance.gameObject.AddComponent<AudioSource>();
                instance.music.loop = true;
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public static void PlaySfx(string name)
    {
        PlaySfx(name, 1);
    }

    public static void PlaySfx(string name, float volume)
    {
        Instance.sfx.PlayOneShot(Resources.Load<AudioClip>(name), volume);
    }

    public static void PlayMusic(string name)
    {
        Play(Instance.music, Resources.Load<AudioClip>(name));
    }

    /// <summary>
    /// Called on every drag frame, so it starts the clip only when it is not already playing.
    /// </summary>
    public static void PlaySfxInDrag(AudioClip clip)
    {
        if (!Instance.drag.isPlaying || Instance.drag.clip != clip)
            Play(Instance.drag, clip);
    }

    public static void StopSfx()
    {
        Instance.sfx.Stop();
        Instance.drag.Stop();
    }

    public static void StopSfxNow()
    {
        StopSfx();
    }

    static void Play(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.Play();
    }
}
