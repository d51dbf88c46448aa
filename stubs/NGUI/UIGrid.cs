// Stand-in for NGUI's UIGrid (NGUI UI library, not rebuilt): the children of its transform are the grid
// items (inactive ones skipped when hideInactive); Reposition lays them out in cells by local position.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }

    private bool mReposition;

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;

    /// <summary>Asks for a relayout in the next Update (and enables the grid), as NGUI does.</summary>
    public bool repositionNow
    {
        get { return mReposition; }
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    /// <summary>Never null; the direct children in order, without inactive ones when hideInactive.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    /// <summary>The index-th item of GetChildList, or null when out of range.</summary>
    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            bool horizontal = arrangement != Arrangement.Vertical;
            float x = horizontal ? cell * cellWidth : line * cellWidth;
            float y = horizontal ? -line * cellHeight : -cell * cellHeight;
            list[i].localPosition = new Vector3(x, y, list[i].localPosition.z);
        }
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }
}
