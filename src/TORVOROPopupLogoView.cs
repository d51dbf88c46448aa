using UnityEngine;

/// <summary>
/// The start-up logo. It reports once it is shown, which starts the whole start-up chain, and it
/// is dismissed once the game has started.
/// </summary>
public class TORVOROPopupLogoView : TORVOROGuiPanelInterface
{
    public GameObject firstOpenInfo;

    /// <summary>
    /// On a first open the logo also shows the first-launch note, as that start waits longer.
    /// </summary>
    public void onShowWithDelegate(bool isFirstOpen, DelegateOnDialogClicked onShown)
    {
        if (firstOpenInfo != null)
        {
            firstOpenInfo.SetActive(isFirstOpen);
        }
        onShow();
        if (onShown != null)
        {
            onShown(-1, TORVORODialogButtonType.DialogOK);
        }
    }

    public void onDismissLogo()
    {
        onHide();
    }
}
