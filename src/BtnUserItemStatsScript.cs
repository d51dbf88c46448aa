/*
 * Shows the level of one upgrade for the digger chosen by diggerID, with btnID used both as the
 * sprite id and as the GameIds value. isMaxUpdate switches between the current level and the
 * highest reachable one. initButton only clears the text and sets the icon, and refresh fills in
 * the value.
 */
using UnityEngine;

public class BtnUserItemStatsScript : TORVOROButtonBaseScript {

    public UI2DSprite icoSprite;
    public UILabel lText;
    public bool isMaxUpdate;
    public int diggerID = -1;

    // Called by system.
    protected override void initButton()
    {
        lText.text = string.Empty;
        icoSprite.sprite2D = GlobalSprites.factory().getSprite(btnID);

        // Change text to normal.
        lText.color = Color.white;
    }

    public override void refresh()
    {
        int value = 0;
        if (isMaxUpdate)
        {
            // The highest reachable level is one below getMaxLevelFor, so a max of 10 shows 9, the
            // same value the tooltip computes.
            value = GC.digger(diggerID).getMaxLevelFor((GameIds)btnID) - 1;
        }
        else
        {
            value = GC.digger(diggerID).getLevelFor((GameIds)btnID);
        }
        lText.text = TextsUtils.showUpdateDependsOn((GameIds)btnID, value, diggerID);

        // Change text to normal.
        lText.color = Color.white;
    }

    public override void onShowTooltip()
    {
        TORVOROToolTipInterface toolTip = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
        // The tooltip view is destroyed when hidden, so each call creates a new one.
        toolTip.destroyOnHide = true;

        int value = 0;
        if (isMaxUpdate)
        {
            value = GC.digger(diggerID).getMaxLevelFor((GameIds)btnID) - 1;
        }
        else
        {
            value = GC.digger(diggerID).getLevelFor((GameIds)btnID);
        }

        toolTip.onShowAsTooltipStatic(TextsUtils.showUpdateDescriptionDependsOn((GameIds)btnID, value, diggerID));
    }
}
