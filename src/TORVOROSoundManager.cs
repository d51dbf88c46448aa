using UnityEngine;

/// <summary>
/// Plays music, one-shot effects and looping effects on numbered static channels. A console host
/// has no audio device, so nothing is heard; only the start-up mute is kept: with offSoundOnStart
/// set, effects stay silent until the first music starts, which keeps the start-up screens quiet.
/// </summary>
public class TORVOROSoundManager : MonoBehaviour
{
    private static TORVOROSoundManager instance;

    public bool offSoundOnStart = false;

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
    }

    public void stopMusic()
    {
    }

    public void playDynamic(AudioClip clip, float volume)
    {
    }

    public void playStatic(int channel, AudioClip clip, float volume, bool loop)
    {
    }

    public void stopStatic(int channel)
    {
    }

    /// <summary>
    /// Silences every effect channel; the music keeps playing.
    /// </summary>
    public void stopSounds()
    {
    }
}
