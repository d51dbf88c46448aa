/// <summary>
/// Factory of dialogs and tooltips. Views are kept per prefab path, so asking again for a path
/// whose view is still alive returns that view.
/// </summary>
public static class TORVORODialog
{
    /// <summary>
    /// Creates (or reuses) the dialog, fills title and message, sets the delegate and shows it.
    /// </summary>
    public static T ShowDialog<T>(string prefabPath, string title, string message, DelegateOnDialogClicked dialogDelegate = null) where T : TORVORODialogBase
    {
        T dialog = CreateViewAsDialog<T>(prefabPath);
        if (dialog == null)
        {
            return null;
        }
        dialog.setTexts(title, message);
        dialog.setDelegate(dialogDelegate);
        dialog.onShow();
        return dialog;
    }

    /// <summary>
    /// Creates the dialog hidden; the caller shows it.
    /// </summary>
    public static T CreateViewAsDialog<T>(string prefabPath) where T : TORVOROGuiPanelInterface
    {
        return TORVOROGuiPanelInterface.create<T>(prefabPath, prefabPath);
    }

    public static T CreateViewAsTooltip<T>(string prefabPath) where T : TORVOROToolTipInterface
    {
        return TORVOROGuiPanelInterface.create<T>(prefabPath, prefabPath);
    }
}
