// Stand-in for NGUI's TweenAlpha (NGUI UI library, not rebuilt): tweens the alpha of the UIRect widgets on
// its object (nothing is drawn, the value is stored).
using UnityEngine;

public class TweenAlpha : UITweener
{
    private float mValue = 1f;

    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            foreach (UIRect rect in GetComponents<UIRect>())
            {
                rect.alpha = value;
            }
        }
    }

    /// <summary>Finds (or adds) the TweenAlpha on go and starts it from its current value to alpha.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }
}
