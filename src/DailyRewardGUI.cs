/*
 * Shows three randomly rolled rewards from which the player picks one. show3RandomRewards pauses
 * the game with timeScale 0, shows the panel, and on close passes control to the given delegate or
 * resumes the in-game UI. Each show resets the buttons, starts or stops the confetti and rolls
 * three rewards with randomRewards, which subclasses override to draw from another table. A click
 * locks all three buttons, reveals the picked reward, plays the take particles at that button's x
 * position and closes the panel one second later.
 */
using UnityEngine;

public class DailyRewardGUI : TORVOROGuiPanelInterface
{
    /// <summary>
    /// Rolled rewards, indexed like btnRewards and filled by randomRewards on each show.
    /// </summary>
    protected RandomRewardsData[] rewardsTypes;
    public DailyRewardButton[] btnRewards;

    /**
        OBJECTS FROM CHEST SCENE
    */
    public RapidStartStopParticleScript confetiParticles;
    public RapidStartStopParticleScript takeParticle;
    protected bool playConfetti = true;

    public static DailyRewardGUI create()
    {
        return TORVOROGuiPanelInterface.create<DailyRewardGUI>("Panels/DailyRewardGUI", "DailyRewardGUI");
    }

    public static void show3RandomRewards(bool playConfettiVar, OnEndParticleSystemDelegate endDelegate = null)
    {
        Time.timeScale = 0;
        var gui = DailyRewardGUI.create();
        gui.playConfetti = playConfettiVar;
        gui.onShow();
        gui.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            if (endDelegate != null)
            {
                endDelegate();
            }
            else if (UIController.getUI() != null)
            {
                UIController.getUI().resumeGame();
            }

            gui.onHide();
        });
    }

    public static bool checkIfWeCanOpen()
    {
        return TORVORO.conf().canShowDailyRewardDialog();
    }

    public override void onHide()
    {
        for (var i = 0; i < btnRewards.Length; i++)
        {
            btnRewards[i].initAs(i, this);
            btnRewards[i].setClickableState(true);
        }

        confetiParticles.stopParticles();
        takeParticle.stopParticles();
        takeParticle.gameObject.SetActive(false);
        base.onHide();
    }

    public override void onShowUpdate()
    {
        takeParticle.stopParticles();
        takeParticle.gameObject.SetActive(false);

        if (playConfetti == true)
        {
            confetiParticles.playParticles();
        }
        else
        {
            confetiParticles.stopParticles();
        }

        for (var i = 0; i < btnRewards.Length; i++)
        {
            btnRewards[i].initAs(i, this);
            btnRewards[i].setClickableState(true);
        }

        randomRewards();
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        //when button clicked - show taken animation
        for (var i = 0; i < 3; i++)
        {
            // All three buttons are locked at once, so only one reward can be taken per show.
            btnRewards[i].setClickableState(false);
        }

        btnRewards[btnID].refreshAs((int)rewardsTypes[btnID].gameID);

        FactorySound.factory().playClaimRewards();
        GC.get().refreshCounters();

        takeParticle.transform.position = new Vector2(btnRewards[btnID].transform.position.x, takeParticle.transform.position.y);
        takeParticle.gameObject.SetActive(true);
        takeParticle.playParticles(() =>
        {
            takeParticle.stopParticles();
        });

        // Closes after 1000 ms, which leaves time for the take particles to play first.
        TORVOROThread.onPostStart(GC.get(), 1000, () =>
        {
            onClickClose();
        });
    }

    /// <summary>
    /// Returns the first non-null entry whose range contains the roll, or one coin when the list is
    /// null or no entry matches.
    /// </summary>
    protected RandomRewardsData getRandommedRewards(System.Collections.Generic.List<RandomRewardsData> list, int rewardRandomValue)
    {
        if (list == null)
        {
            return new RandomRewardsData(GameIds.Ico_Coins, 1);
        }

        for (var i = 0; i < list.Count; i++)
        {
            var reward = list[i];
            if (reward != null && reward.isInRange(rewardRandomValue))
            {
                // IDs from 200 up stand for actions offset by 200: a roll that hits gameID 205
                // checks whether action 5 is unlocked and, if it is not, gives one diamond
                // instead.
                if ((int)reward.gameID >= 200 && GC.game().isUnlockedAction((GameIds)((int)reward.gameID - 200)) == false)
                {
                    TORVOROBaseAbstract.i("Randomizing data - action is not unlocked! - " + reward.gameID);
                    return new RandomRewardsData(GameIds.Ico_Diamonds, 1);
                }

                return reward;
            }
        }

        return new RandomRewardsData(GameIds.Ico_Coins, 1);
    }

    protected virtual void randomRewards()
    {
        rewardsTypes = new RandomRewardsData[3];
        int rewardRandomValue = 0;

        // Random.Range with int arguments excludes the upper bound, so each roll is 0 to 999, and
        // every button gets its own roll.
        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[0] = getRandommedRewards(GameData.randomGameData, rewardRandomValue);

        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[1] = getRandommedRewards(GameData.randomGameData, rewardRandomValue);

        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[2] = getRandommedRewards(GameData.randomGameData, rewardRandomValue);
    }
}
