/*
 * Grid of REWARD_NUMBER (18) reward slots whose states come from GC.game(). Claiming a slot
 * applies its reward value to the matching resource, marks the slot claimed and saves. It then
 * shows a star burst and a reward toast on one CongratsUI; when the toast ends, the overlay closes
 * and the slots refresh. Opening and closing the panel first check whether every slot is claimed
 * and, if so, restart the cycle. A timer script shows the time to the next reward, unless the
 * claimed-all object replaces it.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class RewardGUI : TORVOROGridGuiPanelInterface, IButtonToParentNotifier
{
    static public RewardGUI create()
    {
        return create<RewardGUI>("Panels/RewardsUI", "RewardGUI");
    }

    static public int REWARD_NUMBER = 18;

    public RewardTimerScript rewardTimeScript;
    public UILabel staticTimeToRewardLabel;

    public GameObject objTimer;
    public GameObject objClaimedAll;

    static public bool checkAvability()
    {
        // States are refreshed before any of them is read.
        GC.game().updateAllRewardStates();
        for (int i = 0; i < REWARD_NUMBER; i++)
        {
            var state = GC.game().getRewardsState(i);
            if (state == RewardTypes.RewardAvailable)
                return true;
        }
        return false;
    }

    public override void onShowUpdate()
    {
        checkIfNeedToClearAllRewards();
        createGridWith(REWARD_NUMBER, true);

        rewardTimeScript.parentUI = this;

        updateRewards();
    }

    public void updateRewards()
    {
        GC.game().updateAllRewardStates();
        bool allRewardsAreClaimed = true;
        // The loop starts at index 1, so slot 0 does not affect the flag. The flag stays true when
        // no slot from 1 upward is locked, for example when all of them are available or claimed.
        for (int i = 1; i < REWARD_NUMBER; i++)
        {
            var state = GC.game().getRewardsState(i);
            if (state != RewardTypes.RewardLocked)
                continue;
            allRewardsAreClaimed = false;
            break;
        }

        objTimer.SetActive(!allRewardsAreClaimed);
        objClaimedAll.SetActive(allRewardsAreClaimed);

        // The timer restarts on every refresh, using the remaining time that GC.game() reports.
        rewardTimeScript.startTimerFrom(GC.game().getNeedTimeToNextReview());

        updateGrid();
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        BtnRewardScript btnUpdate = newButton.GetComponent<BtnRewardScript>();
        btnUpdate.initAs(position, this);
        btnUpdate.gameObject.SetActive(true);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        BtnRewardScript btnUpdate = updateButton.GetComponent<BtnRewardScript>();

        btnUpdate.refresh();
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        var rewardsData = GameData.getActiveRewardFor(btnID);
        // Unknown IDs are ignored before anything changes.
        if (rewardsData == null) { return; }

        long value = rewardsData.rewards_value;
        Sprite spriteToShow = GlobalSprites.factory().rewardTypesToGlobalSprites(rewardsData.rewards_type);
        // The reward type doubles as the GameIds value whose amount changes.
        GUtils.changeValueFor((GameIds)rewardsData.rewards_type, value);
        GC.game().claimReward(btnID);
        updateCounters();

        GC.get().saveConfig();

        var cUI = CongratsUI.create();
        // The stars use time 0, so their callback restarts the timer at 500; the toast uses 1000,
        // so it closes the overlay at 1500.
        cUI.showAsStars(0, () =>
        {
            rewardTimeScript.startTimerFrom(GC.game().getNeedTimeToNextReview());
        });
        cUI.showToast(spriteToShow, "+ " + value, TORVOROLoc.Get("rewardsui_reward_collected"), 1000, () =>
        {
            cUI.onHide();

            updateRewards();
        });
    }

    private void checkIfNeedToClearAllRewards()
    {
        // Returns at the first slot that is not claimed. Only when all 18 are claimed is the list
        // cleared and restarted with GameData.rewardsArray.Count entries.
        for (int i = 0; i < REWARD_NUMBER; i++)
        {
            var state = GC.game().getRewardsState(i);
            if (state != RewardTypes.RewardClaimed)
                return;
        }
        GC.game().clearAllRewardsAndStartAgain(GameData.rewardsArray.Count);
    }
    
    public override void onHide()
    {
        checkIfNeedToClearAllRewards();
        base.onHide();
    }
}
