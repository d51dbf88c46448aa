using UnityEngine;

/// <summary>
/// Tooltip of one action item: icon, name, description and the level reached in the city.
/// </summary>
public class ActionTooltip : TORVOROToolTipInterface
{
    public UI2DSprite actionSprite;
    public UILabel lDescription;
    public UILabel lLevel;

    /// <summary>
    /// Fills the tooltip for the raw action index; the caller shows it.
    /// </summary>
    public static ActionTooltip create(GameIds actionIdx)
    {
        ActionTooltip tooltip = TORVORODialog.CreateViewAsTooltip<ActionTooltip>("Prefab/tooltipForActions");
        tooltip.showForAction(actionIdx);
        return tooltip;
    }

    public void showForAction(GameIds actionIdx)
    {
        int idx = (int)actionIdx;
        actionSprite.sprite2D = GlobalSprites.factory().getActionItem(idx);
        lTitle.text = TextsUtils.getActionName(idx);
        lDescription.text = TextsUtils.getActionDesc(idx);

        // A locked action has no level yet.
        if (!GC.game().isUnlockedAction(actionIdx))
        {
            lLevel.gameObject.SetActive(false);
            return;
        }

        lLevel.gameObject.SetActive(true);
        lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (GC.game().getActionLevelForId(actionIdx) + 1);
        if (GC.game().isMaxActionForId(actionIdx))
        {
            lLevel.text += " (" + TORVOROLoc.Get("tooltip_max_level") + ")";
        }
    }
}
