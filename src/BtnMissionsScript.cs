/*
 * Shows a mission button whose name and description cycle through fixed lists by btnID, and whose
 * icon and target come from a TORVOROTask passed to setTask. initButton hides the claim button and
 * every reward slot before calling refresh, so the task has to be set before that call to avoid
 * the button being hidden.
 */
using UnityEngine;

public class BtnMissionsScript : TORVOROButtonBaseScript {

    public UILabel lName;
    public UILabel lDesc;
    public UILabel lPercent;
    public UI2DSprite icoSprite;
    public IcoRewardScript[] rewards;
    public GameObject btnClaim;

    private static string[] MISSION_NAMES = new string[] { "First Mineral Finder", "Good Finder" };
    private static string[] MISSION_DESCRIPTIONS = new string[] { "Collect X minerals", "Achieve X deep", "Achieve X level", "Unlock X digger", "Find X mineral", "Achieve X level" };

    private TORVOROTask task;

    public void setTask(TORVOROTask newTask)
    {
        this.task = newTask;
    }

    protected override void initButton()
    {
        // Names repeat every 2 ids and descriptions every 6, so btnID 7 shows name 1 with
        // description 1; a negative btnID gives a negative remainder and an out-of-range index.
        lName.text = MISSION_NAMES[btnID % 2];
        lDesc.text = MISSION_DESCRIPTIONS[btnID % 6];

        btnClaim.SetActive(false);
        hideRewards();

        refresh();
    }

    public override void refresh()
    {
        if (task == null)
        {
            // Without a task the whole button is hidden rather than left blank.
            gameObject.SetActive(false);
            return;
        }

        icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral(task.taskWhatNeed);
        // The progress text always starts at 0, followed by the task's taskHowMuch.
        lPercent.text = "0 / " + task.taskHowMuch;
    }

    public override void onClickedButton()
    {
        notifyParentWithId();
    }

    public override void onShowTooltip()
    {
    }

    private void hideRewards()
    {
        if (rewards == null) return;
        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i] != null && rewards[i].gameObject != null)
            {
                rewards[i].gameObject.SetActive(false);
            }
        }
    }

    private void showRewardAs(int pos, GameIds rewardType, long value)
    {
        if (rewards == null) return;
        rewards[pos].gameObject.SetActive(true);
        rewards[pos].initAs(rewardType, value);
    }
}
