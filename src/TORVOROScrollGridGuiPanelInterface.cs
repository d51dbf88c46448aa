using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list of TORVOROButtonBaseScript items, one per getCountOfGrid, cloned from gridItem
/// under grid. Shared by the horizontal and vertical list panels.
/// </summary>
public class TORVOROScrollGridGuiPanelInterface : TORVOROGuiPanelInterface
{
    public UIGrid grid;
    public GameObject gridItem;
    public UIScrollView scrollView;

    private List<GameObject> gridItems = new List<GameObject>();

    public virtual int getCountOfGrid()
    {
        return 0;
    }

    /// <summary>
    /// Hook for each item's button, on creation and on every updateGrid.
    /// </summary>
    public virtual void OnCreateButton(TORVOROButtonBaseScript button, int position)
    {
    }

    private void initItem(GameObject item, int position)
    {
        TORVOROButtonBaseScript button = item.GetComponent<TORVOROButtonBaseScript>();
        if (button == null)
        {
            TORVOROBaseAbstract.w(name + " - grid item " + position + " has no button script");
            return;
        }
        OnCreateButton(button, position);
    }

    public void createGrid()
    {
        TORVOROGridGuiPanelInterface.createGridWith(grid, gridItem, ref gridItems, getCountOfGrid(), true, initItem);
    }

    /// <summary>
    /// Resizes the list to getCountOfGrid and initialises every item again, as ids may have moved.
    /// </summary>
    public void updateGrid()
    {
        TORVOROGridGuiPanelInterface.createGridWith(grid, gridItem, ref gridItems, getCountOfGrid(), false, null);
        TORVOROGridGuiPanelInterface.updateGrid(grid, ref gridItems, initItem);
    }

    public void refreshGrid()
    {
        foreach (GameObject item in gridItems)
        {
            TORVOROButtonBaseScript button = item != null ? item.GetComponent<TORVOROButtonBaseScript>() : null;
            if (button != null)
            {
                button.refresh();
            }
        }
    }

    public void resetPosition()
    {
        if (grid != null)
        {
            grid.Reposition();
        }
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }
}
