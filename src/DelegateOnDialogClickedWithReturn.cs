/// <summary>
/// Like DelegateOnDialogClicked, with the value the panel hands back (for example a chosen id).
/// </summary>
public delegate void DelegateOnDialogClickedWithReturn(int dialogId, TORVORODialogButtonType type, object returnObj);
