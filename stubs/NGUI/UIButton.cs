// Stand-in for NGUI's UIButton (NGUI UI library, not rebuilt): onClick delegates, an enabled/clickable
// flag. A tap is a call of OnClick() (or of the handler the prefab would wire).
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    private bool mClickable = true;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Clickable: the component is enabled and was not switched off through isEnabled.</summary>
    public bool isEnabled
    {
        get { return enabled && mClickable; }
        set { mClickable = value; }
    }

    public void OnClick()
    {
        if (current != null || !isEnabled)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}
