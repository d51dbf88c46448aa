using UnityEngine;

/// <summary>
/// Panel that calls customUpdate updateNumberPerSecond times per second while it is shown, on
/// unscaled frame time.
/// </summary>
public class TORVOROCustomTimeRefreshGUIScript : TORVOROGuiPanelInterface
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
