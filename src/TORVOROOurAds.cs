using UnityEngine;

/// <summary>
/// The studio's own full-screen promotion shown when the city opens. Promotions come from the
/// data server (TORVOROConst.serverPath); with none reachable, or with ads removed, there is
/// nothing to show and the caller goes on at the next frame. The caller is always told once.
/// </summary>
public class TORVOROOurAds : MonoBehaviour
{
    private static TORVOROOurAds instance;

    /// <summary>
    /// The live instance; one is made (kept across scenes) when the scene has none.
    /// </summary>
    public static TORVOROOurAds ads()
    {
        if (instance == null)
        {
            GameObject holder = new GameObject("TORVOROOurAds");
            instance = holder.AddComponent<TORVOROOurAds>();
        }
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

    public void showAds(AdsDelegateEndAds onClosed)
    {
        bool removed = TORVORO.instance() != null && TORVORO.instance().areAdsRemoved();
        TORVOROBaseAbstract.i(removed ? "Ads removed: no promotion" : "No promotion downloaded: nothing to show");
        TORVOROThread.onPostStart(this, 0, () =>
        {
            if (onClosed != null)
            {
                onClosed();
            }
        });
    }
}
