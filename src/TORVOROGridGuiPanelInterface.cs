using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel with a grid of items cloned from one template. The static helpers do the same for any
/// UIGrid and item list; repositionNow lays the grid out at once instead of on its next update.
/// </summary>
public class TORVOROGridGuiPanelInterface : TORVOROGuiPanelInterface
{
    public UIGrid grid;
    public GameObject gridItem;

    private List<GameObject> gridItems = new List<GameObject>();

    /// <summary>
    /// Keeps the first count items and destroys the rest, then clones the template for the missing
    /// positions, calling onCreate for each new one. An unchanged count reuses every item.
    /// </summary>
    public static void createGridWith(UIGrid grid, GameObject template, ref List<GameObject> items, int count, bool repositionNow, Action<GameObject, int> onCreate)
    {
        if (items == null)
        {
            items = new List<GameObject>();
        }
        items.RemoveAll(item => item == null);
        while (items.Count > Mathf.Max(count, 0))
        {
            Destroy(items[items.Count - 1]);
            items.RemoveAt(items.Count - 1);
        }
        if (template != null && items.Count < count)
        {
            // The template only stands for an item; it never shows in the grid itself.
            template.SetActive(false);
            Transform parent = grid != null ? grid.transform : template.transform.parent;
            for (int i = items.Count; i < count; i++)
            {
                GameObject item = Instantiate<GameObject>(template);
                item.name = template.name + i;
                item.transform.SetParent(parent);
                item.transform.localScale = Vector3.one;
                item.SetActive(true);
                items.Add(item);
                if (onCreate != null)
                {
                    onCreate(item, i);
                }
            }
        }
        reposition(grid, repositionNow);
    }

    public static void createGridWith(UIGrid grid, GameObject template, ref List<GameObject> items, int count)
    {
        createGridWith(grid, template, ref items, count, false, null);
    }

    /// <summary>
    /// Calls onUpdate for every item, in order.
    /// </summary>
    public static void updateGrid(UIGrid grid, ref List<GameObject> items, Action<GameObject, int> onUpdate)
    {
        if (items == null)
        {
            items = new List<GameObject>();
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null && onUpdate != null)
            {
                onUpdate(items[i], i);
            }
        }
        reposition(grid, false);
    }

    /// <summary>
    /// Shows the first count items and hides the others, then calls onUpdate for every item, which
    /// may change that.
    /// </summary>
    public static void updateGridToCount(UIGrid grid, ref List<GameObject> items, int count, Action<GameObject, int> onUpdate)
    {
        if (items == null)
        {
            items = new List<GameObject>();
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                items[i].SetActive(i < count);
            }
        }
        updateGrid(grid, ref items, onUpdate);
    }

    private static void reposition(UIGrid grid, bool now)
    {
        if (grid == null)
        {
            return;
        }
        if (now)
        {
            grid.Reposition();
        }
        else
        {
            grid.repositionNow = true;
        }
    }

    public void createGridWith(int count, bool repositionNow = false)
    {
        createGridWith(grid, gridItem, ref gridItems, count, repositionNow, OnCreateButton);
    }

    public void updateGridToCount(int count)
    {
        updateGridToCount(grid, ref gridItems, count, null);
        updateGrid();
    }

    /// <summary>
    /// Runs OnUpdateButton over the items in order, each with the item before it.
    /// </summary>
    public void updateGrid()
    {
        GameObject prevItem = null;
        for (int i = 0; i < gridItems.Count; i++)
        {
            if (gridItems[i] == null)
            {
                continue;
            }
            OnUpdateButton(gridItems[i], prevItem, i);
            prevItem = gridItems[i];
        }
        reposition(grid, false);
    }

    public GameObject getObjectAt(int i)
    {
        if (i < 0 || i >= gridItems.Count)
        {
            return null;
        }
        return gridItems[i];
    }

    /// <summary>
    /// Hook for each newly cloned item.
    /// </summary>
    protected virtual void OnCreateButton(GameObject item, int position)
    {
    }

    /// <summary>
    /// Hook for each item on updateGrid.
    /// </summary>
    protected virtual void OnUpdateButton(GameObject item, int position)
    {
    }

    protected virtual void OnUpdateButton(GameObject item, GameObject prevItem, int position)
    {
        OnUpdateButton(item, position);
    }
}
