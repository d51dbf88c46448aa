using UnityEngine;

/// <summary>
/// The game's sound table (clips set on the prefab) and the sounds the framework plays itself:
/// button clicks, tab changes, closing, and each scene's music. The first instance is the shared
/// one and lives across scenes; later copies remove themselves.
/// </summary>
public abstract class TORVOROFactorySound : MonoBehaviour
{
    public AudioClip[] efxTable;
    public AudioClip[] musicTable;

    protected static TORVOROFactorySound instance;

    public static TORVOROFactorySound Instance()
    {
        return instance;
    }

    protected abstract void onAwake();
    public abstract void playClickButton();
    public abstract void playChangeTab();
    public abstract void playCloseButton();
    public abstract void playMusic(int sceneId);

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        onAwake();
    }
}
