// Stand-in for NGUI's UIButtonColor (NGUI UI library, not rebuilt): the button colours are stored values;
// no tint is applied, so SetState only takes the call.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal }

    public Color defaultColor = Color.white;
    public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
    public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
    public Color disabledColor = Color.grey;

    public void SetState(State state, bool instant)
    {
    }
}
