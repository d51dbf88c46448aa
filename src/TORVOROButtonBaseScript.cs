using UnityEngine;

/// <summary>
/// Base of the list buttons. initAs gives the button its id and the panel it reports to, then
/// draws it; a tap reports to that panel through onNotifyFromButton.
/// </summary>
public abstract class TORVOROButtonBaseScript : MonoBehaviour
{
    protected int btnID;
    protected int positionID;
    protected TORVOROGuiPanelInterface parentUI;
    private bool wasAwaken = false;

    void Awake()
    {
        awakeOnce();
    }

    /// <summary>
    /// onAwake runs before the first initAs even when the button's object is not active yet.
    /// </summary>
    private void awakeOnce()
    {
        if (wasAwaken)
        {
            return;
        }
        wasAwaken = true;
        onAwake();
    }

    /// <summary>
    /// Hook for caching the button's own components.
    /// </summary>
    public virtual void onAwake()
    {
    }

    /// <summary>
    /// The parent may be null for a button that reports to nobody.
    /// </summary>
    public void initAs(int id, TORVOROGuiPanelInterface parent)
    {
        awakeOnce();
        btnID = id;
        positionID = id;
        parentUI = parent;
        initButton();
    }

    public int getBtnId()
    {
        return btnID;
    }

    protected abstract void initButton();

    public virtual void refresh()
    {
        awakeOnce();
        initButton();
    }

    public virtual void refreshAs(int id)
    {
        btnID = id;
        positionID = id;
        refresh();
    }

    /// <summary>
    /// A tap: the click sound, then the parent hears the button's id.
    /// </summary>
    public virtual void onClickedButton()
    {
        if (TORVOROFactorySound.Instance() != null)
        {
            TORVOROFactorySound.Instance().playClickButton();
        }
        notifyParentWithId();
    }

    /// <summary>
    /// Long-press hook: buttons with a description show it here.
    /// </summary>
    public virtual void onShowTooltip()
    {
    }

    /// <summary>
    /// NGUI sends OnTooltip(true) after a long press.
    /// </summary>
    void OnTooltip(bool show)
    {
        if (show)
        {
            onShowTooltip();
        }
    }

    protected void notifyParentWithId()
    {
        if (parentUI != null)
        {
            parentUI.onNotifyFromButton(btnID, 0);
        }
    }

    protected void notifyParentWithId(int actionID)
    {
        if (parentUI != null)
        {
            parentUI.onNotifyFromButton(btnID, actionID, gameObject);
        }
    }
}
