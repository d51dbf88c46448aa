using UnityEngine;

/// <summary>
/// Message dialog with a title, a text and OK / NO buttons. A tap on OK answers DialogOK and a tap
/// on NO answers DialogNO, to both delegates, after the dialog hides.
/// </summary>
public class TORVORODialogBase : TORVOROGuiPanelInterface
{
    public UILabel lTitle;
    public UILabel lMessage;
    public GameObject btnOK;
    public GameObject btnNO;

    public void setTexts(string title, string message)
    {
        lTitle.text = title;
        lMessage.text = message;
    }

    public void setStateForButtonNO(bool visible)
    {
        btnNO.SetActive(visible);
    }

    public void setStateForButtonOK(bool visible)
    {
        btnOK.SetActive(visible);
    }

    public void setStateForTitle(bool visible)
    {
        lTitle.gameObject.SetActive(visible);
    }

    public void onClickedOK()
    {
        if (TORVOROFactorySound.Instance() != null)
        {
            TORVOROFactorySound.Instance().playClickButton();
        }
        closeWith(TORVORODialogButtonType.DialogOK, null);
    }

    public void onClickedNO()
    {
        if (TORVOROFactorySound.Instance() != null)
        {
            TORVOROFactorySound.Instance().playCloseButton();
        }
        closeWith(TORVORODialogButtonType.DialogNO, null);
    }
}
