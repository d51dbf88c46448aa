/*
 * Panel that shows one unlocked digger at a time and lets the player step through the unlocked
 * diggers with next and previous buttons. The shown digger is held in GC as the city digger.
 * onShowUpdate reads it, rebuilds the list of unlocked digger IDs, finds the digger's position in
 * that list and loads its model. Stepping changes activePosition, writes the new ID back with
 * GC.setCityDigger and rebuilds. Tabs 0 and 1 are refreshed after each rebuild. A static check
 * reports whether any digger upgrade is affordable.
 */
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCardGUI : TORVOROGuiPanelInterface {
    static public PlayerCardGUI create()
    {
        return create<PlayerCardGUI>("Panels/PlayerCardUI", "PlayerCardGUI");
    }
	public ClicablePlayerScript activePlayerModel;

    public GameObject btnNext;
    public GameObject btnPrev;

    private List<int> unlockedDiggersList;
    /// <summary>
    /// Index into unlockedDiggersList, not a digger ID.
    /// </summary>
    private int activePosition;
    /// <summary>
    /// When true, both arrow buttons stay hidden.
    /// </summary>
    private bool allowShowOnlyActive = false;

    public void setShowDiggerWithID(int diggerID)
    {
        // The position resets to 0; the real position is recomputed from the city digger on the
        // next onShowUpdate.
        activePosition = 0;
        GC.setCityDigger(diggerID);
    }
    public void setShowOnlyActiveDigger(bool showOnlyActive)
    {
        allowShowOnlyActive = showOnlyActive;
    }

    /// <summary>
    /// True as soon as one unlocked digger below NumberOfDiggersUpdates is not at max level, may be
    /// upgraded, and costs no more than the player's money after GUtils.getRecountedUpdatePrice
    /// adjusts its price.
    /// </summary>
    static public bool checkAvability()
    {
        for (int i = 0; i < GameData.NumberOfDiggersUpdates; i++)
        {
            if (!GC.digger(i).isUnlocked()) continue;
            if (GC.digger(i).isMaxUpgradeLevelFor((GameIds)i)) continue;
            if (!GC.digger(i).canUserUpgrade()) continue;
            long cost = GC.digger(i).getCostForUpdate();
            cost = GUtils.getRecountedUpdatePrice(cost);

            if (GC.game().money >= cost) { return true; }
        }
        return false;
    }

    public override void onShowUpdate()
    {
        base.onShowUpdate();
        updateActivePlayer(GC.cityDigger().diggerID);
        var buyUpgrade = (BuyUpgradeGUI)getTab(1);
        if (buyUpgrade != null)
            buyUpgrade.updateGrid();
    }

    private void updateActivePlayer(int shouldBeSelectedID)
    {
        try
        {
            unlockedDiggersList = new List<int>();
            for (int i = 0; i < GameData.getAllDiggersCount(); i++)
            {
                if (GC.digger(i).isDiggerUnlocked)
                {
                    unlockedDiggersList.Add(i);
                }
                // The position is taken right after index i is examined, so it is the last slot in
                // the list. For example, unlocked IDs 0, 2 and 5 with selected ID 5 give position
                // 2. If the selected digger is locked, the position points at the last unlocked
                // digger before it.
                if (shouldBeSelectedID != -1
                    && shouldBeSelectedID == i)
                {
                    activePosition = unlockedDiggersList.Count - 1;
                }
            }
            // Out-of-range positions fall back to the first entry, including -1 when no unlocked
            // digger came before the selected ID.
            if (activePosition >= unlockedDiggersList.Count
                || activePosition < 0)
            {
                activePosition = 0;
            }
            // With no unlocked diggers, no model is loaded.
            if (unlockedDiggersList.Count > 0)
                activePlayerModel.loadPlayer(unlockedDiggersList[activePosition]);
            updateNextPrevButtons();
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.exc(e, "Error in updateActivePlayer");
        }

        // The tabs are refreshed outside the try, so they update even when building the list
        // throws.
        getTab(0).onShowUpdate();
        getTab(1).onShowUpdate();
    }

    private void updateNextPrevButtons()
    {
        if (allowShowOnlyActive)
        {
            btnPrev.SetActive(false);
            btnNext.SetActive(false);
            return;
        }

        // Prev shows only above position 0, and Next only below the last index.
        if (activePosition <= 0)
        {
            btnPrev.SetActive(false);
        }
        else
        {
            btnPrev.SetActive(true);
        }

        if (activePosition >= unlockedDiggersList.Count - 1)
        {
            btnNext.SetActive(false);
        }
        else
        {
            btnNext.SetActive(true);
        }
    }

    public void onClickedNextPlayer()
    {
        activePosition++;
        if (activePosition >= unlockedDiggersList.Count)
        {
            activePosition = unlockedDiggersList.Count;
            updateNextPrevButtons();
            return;
        }
        GC.setCityDigger(unlockedDiggersList[activePosition]);
        // Passing -1 means no ID is searched, so the position just set is kept unless it is out of
        // range.
        updateActivePlayer(-1);
    }

    public void onClickedPrevPlayer()
    {
        activePosition--;
        if (activePosition < 0)
        {
            activePosition = 0;
            updateNextPrevButtons();
            return;
        }
        GC.setCityDigger(unlockedDiggersList[activePosition]);
        updateActivePlayer(-1);
    }
}
