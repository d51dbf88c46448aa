// Stand-in for NGUI's UIScrollView (NGUI UI library, not rebuilt): the scroll offset is a stored value
// (drag amount 0..1); nothing moves on screen.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    public Vector2 dragAmount = Vector2.zero;

    public void ResetPosition()
    {
        dragAmount = Vector2.zero;
    }

    public void UpdatePosition()
    {
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
    }
}
