// Stand-in for NGUI's UIRect (NGUI UI library, not rebuilt): abstract base of widgets; alpha is a stored
// value, anchors are not computed (UpdateAnchors is a no-op).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    protected float mAlpha = 1f;

    public virtual float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public void UpdateAnchors()
    {
    }

    /// <summary>NGUI refreshes geometry here; nothing is drawn in the stand-in, so only the call is kept.</summary>
    public void Update()
    {
    }
}
