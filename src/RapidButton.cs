using UnityEngine;

/// <summary>
/// Switches an NGUI button between clickable and not: the UIButton state, its click collider and
/// the tint of the tween target.
/// </summary>
public class RapidButton : MonoBehaviour
{
    protected UIButton btnAction;
    protected BoxCollider boxColider;
    protected Transform tweenTarget;

    public void enableBtn()
    {
        setClickable(true);
    }

    public void disableBtn()
    {
        setClickable(false);
    }

    private void setClickable(bool clickable)
    {
        if (btnAction == null)
        {
            btnAction = GetComponent<UIButton>();
        }
        if (boxColider == null)
        {
            boxColider = GetComponent<BoxCollider>();
        }
        if (btnAction != null)
        {
            btnAction.isEnabled = clickable;
        }
        if (boxColider != null)
        {
            boxColider.enabled = clickable;
        }
        UIWidget widget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
        if (widget != null && btnAction != null)
        {
            widget.color = clickable ? btnAction.defaultColor : btnAction.disabledColor;
        }
    }
}
