/*
 * Horizontal grid of diggers that are still locked, sorted by star count from most to fewest. The
 * ID list is rebuilt on awake, on each show and when a button reports action -10, and each grid
 * button gets its ID by position. Any other button notification returns that button's ID through
 * the dialog delegate and closes the panel. On show the panel also toggles a no-new-diggers label
 * and unlocks achievements for the diggers already unlocked.
 */
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using UnityEngine;

public class PlayerListGUI : TORVOROHorizontalGridGuiPanelInterface
{
    public UILabel lNoNewDiggers;

    /// <summary>
    /// Digger IDs in grid order; both the grid count and each button's ID come from this list.
    /// </summary>
    private List<int> idsList = new List<int>();

    static public PlayerListGUI create()
    {
        return create<PlayerListGUI>("Panels/City/DiggersUI", "DiggersUI");
    }

    public override void onAwake(TORVOROData data)
    {
        recreateListAfterUpdate();
        createGrid();
    }

    private void recreateListAfterUpdate()
    {
        int listCount = GameData.getAllDiggersCount();
        idsList = new List<int>();
        for (int i = 0; i < listCount; i++)
        {
            DiggerData d = GameData.getDiggerFor(i);
            // Entries without data are skipped, and only diggers not yet unlocked are added.
            if (d != null)
            {
                if (!GC.digger(d.ID).isUnlocked())
                {
                    idsList.Add(d.ID);
                }
            }
        }

        // Sorts descending by digger_stars_number, so stars 5, 3 and 4 end up ordered 5, 4, 3.
        // Equal counts compare as 0, and List.Sort is not stable, so their relative order may
        // change.
        idsList.Sort((int x, int y)=> {
            DiggerData dx = GameData.getDiggerFor(x);
            DiggerData dy = GameData.getDiggerFor(y);

            if (dx.digger_stars_number > dy.digger_stars_number)
            {
                return -1;
            }
            if (dx.digger_stars_number < dy.digger_stars_number)
            {
                return 1;
            }
            return 0;
        });
    }

    public override int getCountOfGrid() { return idsList.Count; }

    public override void onShowUpdate()
    {
        recreateListAfterUpdate();

        refreshGrid();
        resetPosition();
        updateCounters();
        checkAvabilityOfText();

        unlockAchievementsForDigger();
    }

    /// <summary>
    /// True when the diamond unlock cost of any locked digger is at most the player's diamonds.
    /// </summary>
    static public bool checkAvability()
    {
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            if (GC.digger(i).isDiggerUnlocked) continue;
            long diamondsCost = GC.diggerData(i).diggers_unlock_cost_diamonds;
            if (diamondsCost <= GC.game().diamonds)
                return true;
        }
        return false;
    }

    public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position)
    {
        BtnChoosePlayerScript btnUpdate = newButton.GetComponent<BtnChoosePlayerScript>();
        btnUpdate.initAs(idsList[position], this);
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        // Action -10 rebuilds the list and the grid in place instead of closing the panel.
        if (actionID == -10)
        {
            recreateListAfterUpdate();
            updateGrid();
            refreshGrid();
            resetPosition();
            updateCounters();
            checkAvabilityOfText();
            return;
        }

        // The button ID goes back with DialogOK and a dialog id of -1, and then the panel hides.
        this.delegateReturnDialog(-1, TORVORODialogButtonType.DialogOK, btnID);
        this.onHide();
    }

	private void checkAvabilityOfText()
    {
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            if (!GC.digger(i).isDiggerUnlocked)
            {
                lNoNewDiggers.gameObject.SetActive(false);
                return;
            }
        }

        // The label shows only when every digger is unlocked.
        lNoNewDiggers.gameObject.SetActive(true);
    }

    private void unlockAchievementsForDigger()
    {
        // Index i serves as both the digger index and the table index, so the table is read in
        // digger order.
        for (int i = 0; i < GameCenter.diggerUnlockingTable.Length; i++)
        {
            if (GC.digger(i).isDiggerUnlocked)
            {
                GC.get().unlockAchievementsFor(GameCenter.diggerUnlockingTable[i]);
            }
        }
    }
}
