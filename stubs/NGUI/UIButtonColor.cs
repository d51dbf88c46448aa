// Stand-in for NGUI's UIButtonColor (NGUI UI library, not rebuilt): the button state and its colours are
// stored values; no tint is applied.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    protected State mState = State.Normal;

    public Color defaultColor = Color.white;
    public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
    public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }

    public void ResetDefaultColor()
    {
    }
}
