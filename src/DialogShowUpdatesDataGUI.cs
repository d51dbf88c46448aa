/*
 * Fills and shows a three-row summary of a digger's level change: level L to L+1, current to
 * maximum upgrades, and the per-level upgrade cap before and after. showFor does all the filling
 * and then shows the panel, which is set to destroy itself on hide while keeping its delegates.
 */
using UnityEngine;

public class DialogShowUpdatesDataGUI : TORVOROGuiPanelInterface
{
    public UI2DSprite icoDigger;
    public UILabel lName;
    public OneUpdateDataScript[] updatesObjects;

    public static DialogShowUpdatesDataGUI create()
    {
        return TORVOROGuiPanelInterface.create<DialogShowUpdatesDataGUI>("Panels/DialogShowUpdatesDataGUI", "DialogShowUpdatesDataGUI");
    }

    public void showFor(int diggerID)
    {
        TORVOROBaseAbstract.d("DIGGER ID: " + diggerID);
        lName.text = TextsUtils.getDiggerName(diggerID);
        icoDigger.sprite2D = FactorySprite.factory().getDigger(diggerID);

        var settings = GC.digger(diggerID);

        var fromText = TORVOROLoc.Get("global_lvl") + " " + settings.getCurrentLevel();
        var toText = TORVOROLoc.Get("global_lvl") + " " + (settings.getCurrentLevel() + 1);
        updatesObjects[0].initAs(TORVOROLoc.Get("dialogshowupdatesdataui_text_obj0"), fromText, toText);

        fromText = "" + settings.getCurrentUpgrades();
        toText = "" + settings.getCurrentMaxUpgrades();
        updatesObjects[1].initAs(TORVOROLoc.Get("dialogshowupdatesdataui_text_obj1"), fromText, toText);

        // Caps are read for the current and the previous level, each plus one; at level 3 the rows
        // show entry 2 plus one and entry 3 plus one.
        var newMax = TORVORO.data().getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", settings.getCurrentLevel(), 99) + 1;
        var oldMax = TORVORO.data().getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", settings.getCurrentLevel() - 1, 99) + 1;

        fromText = "" + oldMax;
        toText = "" + newMax;
        updatesObjects[2].initAs(TORVOROLoc.Get("dialogshowupdatesdataui_text_obj2"), fromText, toText);

        destroyOnHide = true;
        removeDelegatesOnHide = false;
        onShow();
    }
}
