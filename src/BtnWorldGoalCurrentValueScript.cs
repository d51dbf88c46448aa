/*
 * Shows live progress toward goal btnID of the world part being played, as a current / needed
 * pair, and sets the background gradient by whether the goal is met. initButton reads the goal and
 * sets the experience reward, the title and the icon, then calls refresh. refresh rewrites the
 * value text and applies the gradient, and it can be called again on its own to follow progress.
 * Both methods return without change when the world part or the goal is missing.
 */
using UnityEngine;

public class BtnWorldGoalCurrentValueScript : TORVOROButtonBaseScript {

    public UI2DSprite icoSprite;
    public UILabel lText;
    public UILabel lValue;
    public IcoValueScript rewardValue;

    private UISprite backgroundMain;

    public override void onAwake()
    {
        // Cached here because refresh sets its gradient on every call.
        backgroundMain = GetComponent<UISprite>();
    }

    protected override void initButton()
    {
        WorldData world = GUtils.getWorldDataFor(PlayerController.world().worldPart);
        if (world == null) return;
        GoalData goal = world.getGoalFor(btnID);
        if (goal == null) return;

        rewardValue.initAs(GameIds.Ico_Exp, goal.experience);
        // The reward icon is filled with the goal's experience but hidden straight away.
        rewardValue.gameObject.SetActive(false);
        lText.text = TextsUtils.getGoalTitle(goal.getGoalValueAsID());

        if (goal.type == GameIds.Goal_Digger_Level)
        {
            // Digger level goals show both numbers one higher, so a stored value of 2 against a
            // need of 4 reads 3 / 5.
            lValue.text = string.Empty
                + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) + 1)
                + " / "
                + (goal.needValue + 1);
        }
        else if (goal.type == GameIds.Goal_Dig_Deep)
        {
            // Depth goals add 1000 per world part to both numbers, so part 2 with value 350 and
            // need 500 reads 2350 / 2500.
            int baseGoalDepth = PlayerController.world().worldPart * 1000;
            lValue.text = string.Empty
                + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) + baseGoalDepth)
                + " / "
                + (goal.needValue + baseGoalDepth);
        }
        else if (goal.type == GameIds.Goal_Gold)
        {
            string currentGold = GUtils.formatMoney(PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()));
            lValue.text = string.Empty + currentGold + " / " + GUtils.formatMoney(goal.needValue);
        }
        else
        {
            lValue.text = string.Empty
                + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()))
                + " / "
                + (goal.needValue);
        }
        icoSprite.sprite2D = GlobalSprites.factory().getGoalItems((int)goal.type);

        this.refresh();
    }

    public override void refresh()
    {
        WorldData world = GUtils.getWorldDataFor(PlayerController.world().worldPart);
        if (world == null) return;
        GoalData goal = world.getGoalFor(btnID);
        if (goal == null) return;

        if (goal.type == GameIds.Goal_Digger_Level)
        {
            lValue.text = string.Empty
                + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) + 1)
                + " / "
                + (goal.needValue + 1);
        }
        else if (goal.type == GameIds.Goal_Dig_Deep)
        {
            int baseGoalDepth = PlayerController.world().worldPart * 1000;
            lValue.text = string.Empty
                + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) + baseGoalDepth)
                + " / "
                + (goal.needValue + baseGoalDepth);
        }
        else if (goal.type == GameIds.Goal_Gold)
        {
            string currentGold = GUtils.formatMoney(PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()));
            lValue.text = string.Empty + currentGold + " / " + GUtils.formatMoney(goal.needValue);
        }
        else
        {
            lValue.text = string.Empty
                + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()))
                + " / "
                + (goal.needValue);
        }

        // Completion compares the raw stored values, before the display offsets above are added,
        // so the +1 and depth offsets never change the outcome.
        if (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) >= goal.needValue)
        {
            UIUtils.setGradient(backgroundMain, false, true);
        }
        else
        {
            UIUtils.setGradient(backgroundMain, true, false);
        }
    }

    public override void onShowTooltip()
    {
        WorldData world = GUtils.getWorldDataFor(PlayerController.world().worldPart);
        if (world == null) return;

        DialogUtils.showTooltip(TextsUtils.showGoalText(world.getGoalFor(btnID)));
    }
}
