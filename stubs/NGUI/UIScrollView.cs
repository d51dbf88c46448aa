// Stand-in for NGUI's UIScrollView (NGUI UI library, not rebuilt): nothing scrolls on screen, so resetting
// and updating the position only take the call.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }

    public void UpdatePosition()
    {
    }
}
