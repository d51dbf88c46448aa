/// <summary>
/// The button that closed a dialog. The positive names are one value, so a panel that answers
/// DialogOK satisfies callers testing Yes, DialogYes, POSITIVE or TORVORODialogButtonOK; likewise
/// DialogNO and No. DialogClose is sent when a panel is closed without a choice.
/// </summary>
public enum TORVORODialogButtonType
{
    None = 0,

    DialogOK = 1,
    Yes = DialogOK,
    DialogYes = DialogOK,
    POSITIVE = DialogOK,
    TORVORODialogButtonOK = DialogOK,

    DialogNO = 2,
    No = DialogNO,

    DialogClose = 3,
}
