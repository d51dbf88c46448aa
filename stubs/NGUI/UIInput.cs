// Stand-in for NGUI's UIInput (NGUI UI library, not rebuilt): a stored text value; no keyboard exists.
public class UIInput : UIWidgetContainer
{
    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }
}
