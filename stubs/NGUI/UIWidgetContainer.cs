// Stand-in for NGUI's UIWidgetContainer (NGUI UI library, not rebuilt): marker base of grids, buttons,
// progress bars and inputs.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
