// Stand-in for NGUI's UILabel (NGUI UI library, not rebuilt): the text is stored and read back; the style
// fields (effects, crispness, alignment, font size, line count) are plain values, nothing is rendered.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline8 }
    public enum Crispness { OnDesktop, Always }

    private string mText = "";

    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public int fontSize = 16;
    public int maxLineCount;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
