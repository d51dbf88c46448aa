// Stand-in for NGUI's UIWidget (NGUI UI library, not rebuilt): color and alpha (= color.a) are plain
// stored values; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = Mathf.Clamp01(value);
            mColor = c;
        }
    }
}
