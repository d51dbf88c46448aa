// Stand-in for NGUI's UIProgressBar (NGUI UI library, not rebuilt): the value is stored clamped to 0..1
// and read back by the game.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
