using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music, one-shot effects and looping effects on numbered static channels. A console host
/// has no audio device, so playing records what would be heard (current music, channel clips,
/// last effect). With offSoundOnStart set, effects stay silent until the first music starts, which
/// keeps the start-up screens quiet.
/// </summary>
public class TORVOROSoundManager : MonoBehaviour
{
    private static TORVOROSoundManager instance;

    public bool offSoundOnStart = false;

    public AudioClip currentMusic { get; private set; }
    public float musicVolume { get; private set; }
    public AudioClip lastDynamicClip { get; private set; }
    public int dynamicPlayCount { get; private set; }

    private readonly Dictionary<int, AudioClip> staticChannels = new Dictionary<int, AudioClip>();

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
    }

    public void playMusic(AudioClip clip, float volume)
    {
        offSoundOnStart = false;
        currentMusic = clip;
        musicVolume = volume;
    }

    public void stopMusic()
    {
        currentMusic = null;
    }

    public void playDynamic(AudioClip clip, float volume)
    {
        if (offSoundOnStart || clip == null || volume <= 0)
        {
            return;
        }
        lastDynamicClip = clip;
        dynamicPlayCount++;
    }

    /// <summary>
    /// A looping clip occupies the channel until stopStatic; a non-looping one frees the channel and
    /// plays once.
    /// </summary>
    public void playStatic(int channel, AudioClip clip, float volume, bool loop)
    {
        if (offSoundOnStart || clip == null)
        {
            return;
        }
        if (!loop)
        {
            staticChannels.Remove(channel);
            playDynamic(clip, volume);
            return;
        }
        staticChannels[channel] = clip;
    }

    public void stopStatic(int channel)
    {
        staticChannels.Remove(channel);
    }

    public AudioClip getStaticClip(int channel)
    {
        AudioClip clip;
        return staticChannels.TryGetValue(channel, out clip) ? clip : null;
    }

    /// <summary>
    /// Silences every effect channel; the music keeps playing.
    /// </summary>
    public void stopSounds()
    {
        staticChannels.Clear();
    }
}
