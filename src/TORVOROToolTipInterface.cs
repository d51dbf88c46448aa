using UnityEngine;

/// <summary>
/// Small pop-up panel with a text, closed by its close button.
/// </summary>
public class TORVOROToolTipInterface : TORVOROGuiPanelInterface
{
    public UILabel lTitle;

    public void onShowAsTooltipStatic(string text)
    {
        lTitle.text = text;
        onShow();
    }
}
