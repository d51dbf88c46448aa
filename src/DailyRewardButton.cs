/*
 * A flip card for a daily reward. A click plays the flip animation and notifies the parent.
 * onFlipImage then shows the reward type's icon, picks a random amount from the configured lists,
 * shows it and adds it to the player's balance for that type. refreshAs sets the type and turns
 * the card face down again.
 */
using UnityEngine;

public class DailyRewardButton : TORVOROButtonBaseScript
{

    public UI2DSprite icoSprite;
    public UILabel lText;

    private Animator flipAnimator;
    private RapidButton btnIndide;
    GameIds rewardsType = GameIds.Ico_Coins;

    #region OVERRIDES

    public override void onAwake()
    {
        flipAnimator = (Animator)GetComponent(typeof(Animator));
        flipAnimator.StopPlayback();
        btnIndide = GetComponent<RapidButton>();
    }

    protected override void initButton()
    {
            setClickableState(true);
            reset();
    }

    private void reset()
    {
        flipAnimator.StopPlayback();

        icoSprite.sprite2D = GlobalSprites.factory().getUnknown();
        lText.text = "";
    }

    public override void refreshAs(int newBtnId)
    {
        // The new button id is read as a GameIds value, which later picks the icon and the amount
        // list.
        rewardsType = (GameIds)newBtnId;
        reset();
    }

    #endregion

    public void setClickableState(bool state)
    {
        if (state)
        {
            btnIndide.enableBtn();
        }
        else
        {
            btnIndide.disableBtn();
        }

    }

    #region UI LISTNERS
    public void onFlipImage()
    {
        icoSprite.sprite2D = GlobalSprites.factory().rewardTypesToGlobalSprites((int)rewardsType);
        int count = TORVORO.data().getIArray("dailyRewardsCountForActionsAndGems").Length;
        // Random.Range with int bounds excludes the upper one, so the index falls in 0 to count -
        // 1.
        int value = TORVORO.data().getIArrayValue("dailyRewardsCountForActionsAndGems", UnityEngine.Random.Range(0, count), 0);

        if (rewardsType == GameIds.Ico_Coins)
        {
            count = TORVORO.data().getIArray("dailyRewardsCountForMoney").Length;
            value = TORVORO.data().getIArrayValue("dailyRewardsCountForMoney", UnityEngine.Random.Range(0, count), 0);
        }
        else if (rewardsType == GameIds.Ico_Exp)
        {
            // Experience gets ten times the drawn amount, for example 5 becomes 50.
            value *= 10;
        }


        lText.text = "+" + GUtils.formatMoney(value);

        GUtils.changeValueFor(rewardsType, value);
    }
    public override void onClickedButton()
    {
        // Layer -1 and time 0 restart the flip from its first frame.
        flipAnimator.Play("FlipAnim", -1, 0f);
        notifyParentWithId(-1);
    }

    #endregion

}
