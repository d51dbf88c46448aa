// Stand-in for NGUI's UIInput (NGUI UI library, not rebuilt): a stored text value, mirrored into its
// label on every set; onChange runs when it changes.
using System.Collections.Generic;

public class UIInput : UIWidgetContainer
{
    public static UIInput current;

    private string mValue = "";

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit)
            {
                v = v.Substring(0, characterLimit);
            }
            bool changed = v != mValue;
            mValue = v;
            if (label != null)
            {
                label.text = v;
            }
            if (changed)
            {
                Run(onChange);
            }
        }
    }

    private void Run(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = previous;
        }
    }
}
