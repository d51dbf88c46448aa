using UnityEngine;

/// <summary>
/// One goal row of FinishWorldGUI: the goal, the value reached against the value needed, the
/// experience reward and a done mark.
/// </summary>
public class ItemStatsScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lText;
    public UILabel lValue;
    public IcoValueScript rewardValue;
    public GameObject icoDone;
    public RapidShowScript showScript;

    private GoalData getGoal()
    {
        WorldData world = GUtils.getWorldDataFor(PlayerController.world().worldPart);
        if (world == null)
        {
            return null;
        }
        return world.getGoalFor(btnID);
    }

    protected override void initButton()
    {
        GoalData goal = getGoal();
        if (goal == null)
        {
            return;
        }

        lText.text = TextsUtils.getGoalTitle(goal.getGoalValueAsID());
        icoSprite.sprite2D = GlobalSprites.factory().getGoalItems((int)goal.type);
        rewardValue.initAs(GameIds.Ico_Exp, goal.experience);

        refresh();
    }

    public override void refresh()
    {
        GoalData goal = getGoal();
        if (goal == null)
        {
            return;
        }

        long current = PlayerController.world().getGoalValueFor(goal.getGoalValueAsID());
        long need = goal.needValue;
        // Done is judged on the stored values, before the display offsets below.
        icoDone.SetActive(current >= need);

        if (goal.type == GameIds.Goal_Gold)
        {
            lValue.text = GUtils.formatMoney(current) + " / " + GUtils.formatMoney(need);
            return;
        }

        long offset = 0;
        if (goal.type == GameIds.Goal_Digger_Level)
        {
            // Digger levels are stored from 0 and shown from 1.
            offset = 1;
        }
        else if (goal.type == GameIds.Goal_Dig_Deep)
        {
            // Each world part starts 1000 deeper.
            offset = PlayerController.world().worldPart * 1000;
        }
        lValue.text = string.Empty + (current + offset) + " / " + (need + offset);
    }

    public void showButton()
    {
        refresh();
        showScript.reset();
        showScript.playFadeIn(null);
    }

    public override void onShowTooltip()
    {
        GoalData goal = getGoal();
        if (goal == null)
        {
            return;
        }
        DialogUtils.showTooltip(TextsUtils.showGoalText(goal));
    }
}
