/*
 * Lists unlocked diggers in a grid sized to all diggers, hiding locked positions and highlighting
 * the selected one. In normal mode the selection is the digger of the running world, and a click
 * opens that digger's player card, which reshows this list on close. After setAsWithReturn the
 * list acts as a picker: a click returns the digger ID through the return delegate with DialogOK
 * and then hides. A label shows how many diggers are unlocked out of all of them.
 */
using UnityEngine;

public class OurDiggerListUI : TORVOROGridGuiPanelInterface
{
    bool asDialogWithReturn = false;
    public UILabel lNoDiggersAvailable;
    public UILabel lNumberOfDiggers;
    /// <summary>
    /// -1 matches no grid position, so no button is highlighted.
    /// </summary>
    int selectedDiggerID = -1;

    public static OurDiggerListUI create()
    {
        return TORVOROGuiPanelInterface.create<OurDiggerListUI>("Panels/City/OurDiggerListUI", "OurDiggerListUI");
    }

    public override void onShowUpdate()
    {
        this.createGridWith(GameData.getAllDiggersCount(), false);
        if (asDialogWithReturn == false && PlayerController.world() != null)
        {
            selectedDiggerID = PlayerController.world().diggerSettingsId;
        }
        else
        {
            selectedDiggerID = -1;
        }

        this.updateGrid();

        checkAvabilityOfText();
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        var script = newButton.GetComponent<BtnOurDiggerScript>();
        if (GC.digger(position).isUnlocked() == true)
        {
            script.initAs(position, this);
            script.gameObject.SetActive(true);
        }
        else
        {
            script.gameObject.SetActive(false);
        }
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        var script = updateButton.GetComponent<BtnOurDiggerScript>();
        if (GC.digger(position).isUnlocked() == true)
        {
            script.initAs(position, this);
            script.gameObject.SetActive(true);
            if (position == selectedDiggerID)
            {
                script.setButtonAsSelected(true);
            }
            else
            {
               script.setButtonAsSelected(false);
            }

        }
        else
        {
            script.gameObject.SetActive(false);
        }

    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        // Delegates are kept when the list hides, so a delegate a caller set on this panel stays
        // attached for the next show.
        removeDelegatesOnHide = false;
        if (asDialogWithReturn == true)
        {
            delegateReturnDialog(-1, TORVORODialogButtonType.DialogOK, (int)GC.digger(btnID).diggerID);
            this.onHide();
            asDialogWithReturn = false;
        }
        else
        {
            this.onHide();
            var panel = CitySC.get().getPlayerCard();
            panel.setShowDiggerWithID(GC.digger(btnID).diggerID);
            panel.setShowOnlyActiveDigger(false);
            var gui = CitySC.get().openPlayerCard();
            gui.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
            {
                onShow();
            });
        }
    }

    /// <summary>
    /// In return mode onShowUpdate sets selectedDiggerID back to -1, so this must run after any
    /// show update for the highlight to stay.
    /// </summary>
    public void setAsWithReturn(int alreadySelectedDigger)
    {
        asDialogWithReturn = true;
        selectedDiggerID = alreadySelectedDigger;
        updateGrid();
    }

    private void checkAvabilityOfText()
    {
        int countOfUnlockDiggers = 0;

        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            if (GC.digger(i).isDiggerUnlocked)
            {
                lNoDiggersAvailable.gameObject.SetActive(false);
                countOfUnlockDiggers++;
            }
        }

        // The empty message shows only when the count stays at zero; any unlocked digger hides it
        // inside the loop.
        if (countOfUnlockDiggers < 1)
        {
            lNoDiggersAvailable.gameObject.SetActive(true);
        }

        
        // With 3 of 10 diggers unlocked, the label ends in 3/10.
        lNumberOfDiggers.text = TORVOROLoc.Get("ourdiggerui_diggers") + " " + countOfUnlockDiggers + "/" + GameData.getAllDiggersCount();
    }
}
