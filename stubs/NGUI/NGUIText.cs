// Stand-in for NGUI's NGUIText (NGUI UI library, not rebuilt): only the alignment enum the labels use.
public static class NGUIText
{
    public enum Alignment { Automatic, Center }
}
