using UnityEngine;

/// <summary>
/// Calls customUpdate updateNumberPerSecond times per second of frame time. It counts unscaled
/// time, so it keeps ticking while the game is paused; a long frame gives several calls.
/// </summary>
public class TORVOROCustomTimeRefreshScript : MonoBehaviour
{
    public float updateNumberPerSecond = 1;
    private float sinceLastUpdate = 0;

    void Update()
    {
        if (updateNumberPerSecond <= 0)
        {
            return;
        }
        float interval = 1f / updateNumberPerSecond;
        sinceLastUpdate += Time.unscaledDeltaTime;
        while (sinceLastUpdate >= interval && isActiveAndEnabled)
        {
            sinceLastUpdate -= interval;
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
