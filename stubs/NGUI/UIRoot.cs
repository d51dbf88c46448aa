// Stand-in for NGUI's UIRoot (NGUI UI library, not rebuilt): the root of an NGUI hierarchy; every enabled
// root is in the static list (added in OnEnable, removed in OnDisable). Screen scaling is not modelled.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    private static readonly List<UIRoot> roots = new List<UIRoot>();

    /// <summary>The enabled roots in enable order; destroyed ones are dropped on each read.</summary>
    public static List<UIRoot> list
    {
        get
        {
            roots.RemoveAll(r => r == null);
            return roots;
        }
    }

    protected virtual void OnEnable()
    {
        if (!roots.Contains(this))
        {
            roots.Add(this);
        }
    }

    protected virtual void OnDisable()
    {
        roots.Remove(this);
    }
}
