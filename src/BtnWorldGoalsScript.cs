/*
 * Shows the target of goal btnID for the world part selected in the parent ChoosePlayerAndMapGUI,
 * with a title, icon and needed value. updateActiveValue lets the parent write or clear an extra
 * label.
 */
using UnityEngine;

public class BtnWorldGoalsScript : TORVOROButtonBaseScript {

    public UI2DSprite icoSprite;
    public UILabel lText;
    public UILabel lValue;
    public UILabel lActiveValue;

    protected override void initButton()
    {
        ChoosePlayerAndMapGUI parent = (ChoosePlayerAndMapGUI)parentUI;
        if (parent == null) return;
        WorldData world = GUtils.getWorldDataFor(parent.getSelectedWorldPart());
        if (world == null) return;
        GoalData goal = world.getGoalFor(btnID);
        if (goal == null) return;

        // The title id is the goal type's numeric value minus 100.
        lText.text = TextsUtils.getGoalTitle((int)goal.type - 100);
        if (goal.type == GameIds.Goal_Digger_Level)
        {
            // Digger level targets show one higher, and depth targets below add 1000 per selected
            // part, so part 3 with a need of 200 reads 3200.
            lValue.text = string.Empty + (goal.needValue + 1);
        }
        else if (goal.type == GameIds.Goal_Dig_Deep)
        {
            int baseGoalDepth = parent.getSelectedWorldPart() * 1000;
            lValue.text = string.Empty + (goal.needValue+ baseGoalDepth);
        }
        else {
            lValue.text = string.Empty + goal.needValue;
        }
        icoSprite.sprite2D = GlobalSprites.factory().getGoalItems((int)goal.type);
    }

    public void updateActiveValue(string value = null)
    {
        if (value == null)
        {
            // Passing null, or no argument, clears the label.
            lActiveValue.text = string.Empty;
            return;
        }

        lActiveValue.text = value;
    }

    public override void onShowTooltip()
    {
        ChoosePlayerAndMapGUI parent = (ChoosePlayerAndMapGUI)parentUI;
        WorldData world = GUtils.getWorldDataFor(parent.getSelectedWorldPart());
        if (world == null) return;

        DialogUtils.showTooltip(TextsUtils.showGoalText(world.getGoalFor(btnID)));
    }
}
