// Stand-in for NGUI's UIWidget (NGUI UI library, not rebuilt): color, alpha (= color.a), depth and size
// are plain stored values; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    protected Color mColor = Color.white;

    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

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

    public void MarkAsChanged()
    {
    }
}
