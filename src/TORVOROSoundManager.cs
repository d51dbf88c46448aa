using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music, one-shot effects and looping effects on numbered static channels, each on an
/// AudioSource of its own object. With offSoundOnStart set, effects stay silent until the first
/// music starts, which keeps the start-up screens quiet.
/// </summary>
public class TORVOROSoundManager : MonoBehaviour
{
    private static TORVOROSoundManager instance;

    public bool offSoundOnStart = false;

    private AudioSource musicSource;
    private AudioSource dynamicSource;
    private Dictionary<int, AudioSource> staticSources = new Dictionary<int, AudioSource>();

    /// <summary>
    /// The live manager, or null when the scene has none.
    /// </summary>
    public static TORVOROSoundManager sound()
    {
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        dynamicSource = gameObject.AddComponent<AudioSource>();
    }

    public AudioSource getMusicSource()
    {
        return musicSource;
    }

    /// <summary>
    /// Replaces the playing track; the track already playing only takes the new volume, so a
    /// caller that repeats its request does not restart it.
    /// </summary>
    public void playMusic(AudioClip clip, float volume)
    {
        offSoundOnStart = false;
        musicSource.volume = volume;
        if (musicSource.isPlaying && musicSource.clip == clip)
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void stopMusic()
    {
        musicSource.Stop();
    }

    public void playDynamic(AudioClip clip, float volume)
    {
        if (offSoundOnStart)
        {
            return;
        }
        dynamicSource.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// A channel plays one clip at a time: a new clip replaces the one playing there, the same
    /// clip keeps playing.
    /// </summary>
    public void playStatic(int channel, AudioClip clip, float volume, bool loop)
    {
        if (offSoundOnStart)
        {
            return;
        }
        AudioSource source;
        if (!staticSources.TryGetValue(channel, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            staticSources[channel] = source;
        }
        source.volume = volume;
        source.loop = loop;
        if (source.isPlaying && source.clip == clip)
        {
            return;
        }
        source.clip = clip;
        source.Play();
    }

    public void stopStatic(int channel)
    {
        AudioSource source;
        if (staticSources.TryGetValue(channel, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Silences every effect channel; the music keeps playing.
    /// </summary>
    public void stopSounds()
    {
        dynamicSource.Stop();
        foreach (AudioSource source in staticSources.Values)
        {
            source.Stop();
        }
    }
}
