/// <summary>
/// Reports which button closed a panel or dialog; dialogId is -1 when the panel has no id to give.
/// </summary>
public delegate void DelegateOnDialogClicked(int dialogId, TORVORODialogButtonType type);
