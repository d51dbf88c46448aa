using UnityEngine;

/// <summary>
/// Calls customUpdate updateNumberPerSecond times per second of wall-clock time, checked once a
/// frame: at most one call per frame, whatever the frame step or Time.timeScale.
/// </summary>
public class TORVOROCustomRealTimeRefreshScript : MonoBehaviour
{
    public float updateNumberPerSecond = 1;
    private float lastUpdateTime = -1;

    void Update()
    {
        if (updateNumberPerSecond <= 0)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        if (lastUpdateTime < 0)
        {
            lastUpdateTime = now;
            return;
        }
        if (now - lastUpdateTime >= 1f / updateNumberPerSecond)
        {
            lastUpdateTime = now;
            customUpdate();
        }
    }

    /// <summary>
    /// The periodic work of the subclass.
    /// </summary>
    public virtual void customUpdate()
    {
    }
}
