/*
 * Horizontal grid of upgradeable actions. On awake it collects the IDs of every action GameData
 * returns for indices 0 to 49, sorts them by required user level from highest to lowest and builds
 * the grid, giving each button its ID by position. Any button notification refreshes the grid and
 * counters and saves the config. A static check reports whether any action below index 50 can be
 * unlocked or upgraded with the player's diamonds.
 */
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeItemsGUI : TORVOROHorizontalGridGuiPanelInterface
{
    static public UpgradeItemsGUI create()
    {
        return create<UpgradeItemsGUI>("Panels/UpgradeItemsUI", "UpgradeItemsGUI");
    }

    private List<int> idsList = new List<int>();

    public override void onAwake(TORVOROData data)
    {
        // 50 caps the scanned index range; indices without an action are skipped.
        int listCount = 50;
        for (int i = 0; i < listCount; i++)
        {
            var action = GameData.getActionFor(i);
            if (action != null)
            {
                idsList.Add(action.ID);
            }
        }

        // Sorts descending by required level, so levels 2, 7 and 4 end up ordered 7, 4, 2.
        idsList.Sort((int x, int y) => {
            var actionX = GameData.getActionById(x);
            var actionY = GameData.getActionById(y);
            if(actionX.actions_required_user_level_to_unlock > actionY.actions_required_user_level_to_unlock)
            {
                return -1;
            }
            if (actionX.actions_required_user_level_to_unlock < actionY.actions_required_user_level_to_unlock)
            {
                return 1;
            }
            return 0;
        });

        createGrid();
    }

    public override int getCountOfGrid() { return idsList.Count; }

    static public bool checkAvability()
    {
        for (int i = 0; i < 50; i++)
        {
            // Maxed actions are skipped. For locked actions, diamonds are compared with the unlock
            // cost; for unlocked ones, with the next upgrade price.
            if (GC.game().isMaxActionForId((GameIds)i))
            {
                continue;
            }
            if (!GC.game().isUnlockedAction((GameIds)i))
            {
                long diamondsPrice = GameData.getActionFor(i).actions_unlock_cost;
                if (GC.game().diamonds >= diamondsPrice)
                    return true;
            }
            else
            {
                long cost = GC.game().getActionUpdatePriceForId((GameIds)i);
                if (GC.game().diamonds >= cost)
                    return true;
            }
        }
        return false;
    }

    public override void onShowUpdate()
    {
        // The ID list is built once on awake and is not rebuilt on show; only the grid updates.
        updateGrid();
        updateCounters();
    }

    public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position)
    {
        // This is a direct cast, so each grid button must be a BtnUpgradeItemsScript.
        BtnUpgradeItemsScript btnUpgrade = (BtnUpgradeItemsScript)newButton;
        btnUpgrade.initAs(idsList[position], this);
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        refreshGrid();
        updateCounters();
        GC.get().saveConfig();
    }
}
