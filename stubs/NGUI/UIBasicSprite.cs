// Stand-in for NGUI's UIBasicSprite (NGUI UI library, not rebuilt): fill amount and gradient are
// plain stored values; nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    private float mFillAmount = 1f;

    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
