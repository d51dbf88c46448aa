/*
 * Builds the tooltip for one digger. The static helper creates it from a prefab, sets whether to
 * show max-level values and calls showForPlayer. showForPlayer fills in the sprite, title, level,
 * upgrade and star texts, then builds a grid of upgrade entries and calls onShow. Grid items for
 * upgrades that are not available are hidden. Each shown item gets this digger's id and the max
 * flag before it is set up or refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTooltip : TORVOROToolTipInterface
{

    private int digID = -1;
    public UI2DSprite diggerSprite;
    public UILabel lLevel;
    public UILabel lAvailableUpgrades;
    public UILabel lStars;
    private bool showAsMaxLvl = false;
    public UIGrid gridPanel;
    public GameObject oneGridItem;
    private List<GameObject> gridItemList = new List<GameObject>();

    public static PlayerTooltip showPlayerTooltip(int diggerID, bool showAsMax)
    {
        
        PlayerTooltip tooltipDialog = TORVORODialog.CreateViewAsTooltip<PlayerTooltip>("Prefab/tooltipForPlayer");
        // Set before showForPlayer because it decides which values are shown.
        tooltipDialog.showAsMaxLvl = showAsMax;
        tooltipDialog.showForPlayer(diggerID);

        return tooltipDialog;
    }

    public void showForPlayer(int diggerID)
    {
        digID = diggerID;
        diggerSprite.sprite2D = PlayerUILoader.loadPlayerSprite(digID);
        

        lTitle.text = TextsUtils.getDiggerName(diggerID);

        // The max form shows the top level and its total upgrades. The normal form shows the
        // current level and current over current-max upgrades, for example 3 / 10.
        if (showAsMaxLvl)
        {
            //Is max tooltip?
            lTitle.text = TextsUtils.getDiggerName(diggerID) + " (" + TORVOROLoc.Get("tooltip_max_level") + ")";
            // Levels are zero-based, so a max level of 4 is shown as 5.
            lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (GC.digger(digID).getMaxLevel() + 1);
            lAvailableUpgrades.text = string.Empty + GC.digger(digID).getMaxUpgrades(); //max upgrade based on right level
        }
        else
        {
            lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (GC.digger(digID).getCurrentLevel() + 1);
            lAvailableUpgrades.text = string.Empty + GC.digger(digID).getCurrentUpgrades() + " / " + GC.digger(digID).getCurrentMaxUpgrades();
        }

        lStars.text = string.Empty + GC.diggerData(digID).getStars();

        // One entry per upgrade slot, counted by GameData.NumberOfDiggersUpdates; the position
        // passed to the delegate is the upgrade index.
        TORVOROGridGuiPanelInterface.createGridWith(gridPanel, oneGridItem, ref gridItemList, GameData.NumberOfDiggersUpdates, false, 
                                                delegate(GameObject newButton, int position)
            {
                if (GameData.isDiggerUpgradeAvailableFor(position) == false)
                {
                    newButton.SetActive(false);
                    return;
                }
                newButton.SetActive(true);
                BtnUserItemStatsScript textStatsTooltipScript = newButton.GetComponent<BtnUserItemStatsScript>();
                textStatsTooltipScript.diggerID = this.digID;
                textStatsTooltipScript.isMaxUpdate = this.showAsMaxLvl;
                textStatsTooltipScript.initAs(position, this);
            });

        // This second pass sets the same digger id and max flag on items already in gridItemList
        // and refreshes them instead of calling initAs.
        TORVOROGridGuiPanelInterface.updateGrid(gridPanel, ref gridItemList, delegate(GameObject updateButton, int position)
            {
                if (GameData.isDiggerUpgradeAvailableFor(position) == false)
                {
                    updateButton.SetActive(false);
                    return;
                }
                updateButton.SetActive(true);
                BtnUserItemStatsScript textStatsTooltipScript = updateButton.GetComponent<BtnUserItemStatsScript>();
                textStatsTooltipScript.diggerID = this.digID;
                textStatsTooltipScript.isMaxUpdate = this.showAsMaxLvl;
                textStatsTooltipScript.refresh();
            });

        onShow();
    }
}
