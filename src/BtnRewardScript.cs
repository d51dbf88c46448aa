/*
 * Shows one day of the daily reward calendar, where btnID is the zero-based day. refresh reads the
 * day's reward and the saved reward state and puts the button in a claimed, available or locked
 * look. Only the available look is clickable and pulsing. Claiming reports to the parent, blocks
 * further taps and redraws.
 */
using UnityEngine;



public class BtnRewardScript : TORVOROButtonBaseScript {

    #region UI ASSETS
    private UIButton uiButton;
    private BoxCollider buttonColider;
    private UISprite backgroundSprite;

    //DAILY reward
    public GameObject locked;
    public GameObject available;
    public GameObject claimed;
    public UILabel lDay;
    public UI2DSprite rewardSprite;
    public UILabel lCount;
    public TweenScale availableScaleAnimation;

    #endregion


    public override void onAwake()
    {
        //ALWAYS shoud ve in Awake
        
 
            backgroundSprite = GetComponent<UISprite>();
            // The sprite, collider and UIButton are cached here because refresh and onClickedClaim
            // use them without null checks.
            buttonColider = GetComponent<BoxCollider>();
            uiButton = GetComponent<UIButton>();
    }

    #region OVERRIDES

    protected override void initButton()
    {

            // Day numbers are shown from one, so btnID 0 reads as day 1.
            lDay.text = TORVOROLoc.Get("rewardsui_day") + " " + (this.btnID + 1);
            refresh();
    }

    public override void refresh()
    {

            RewardData reward = GameData.getActiveRewardFor(this.btnID);
            // With no active reward for this day, the button keeps its previous texts and look.
            if (reward == null)
            {
                return;
            }
            lDay.text = TORVOROLoc.Get("rewardsui_day") + " " + (this.btnID + 1);
            lCount.text = "x " + GUtils.formatMoney(reward.rewards_value);

            rewardSprite.sprite2D = GlobalSprites.factory().rewardTypesToGlobalSprites(reward.rewards_type);

            //check states
            RewardTypes rewardState = GC.game().getRewardsState(btnID);
            // The first day is never shown as locked: a not-available state is treated as
            // available.
            if (btnID == 0)
            {
                if (rewardState == RewardTypes.RewardNotAvailable)
                {
                    rewardState = RewardTypes.RewardAvailable;
                }
            }
            if (rewardState == RewardTypes.RewardClaimed)
            {
                uiButton.SetState(UIButtonColor.State.Normal, true);
                UIUtils.setGradient(backgroundSprite, true, false);
                availableScaleAnimation.enabled = false;
                // Disabling the collider is what stops claimed and locked days from taking clicks.
                this.buttonColider.enabled = false;
                locked.SetActive(false);
                available.SetActive(false);
                claimed.SetActive(true);
            }
            else if (rewardState == RewardTypes.RewardAvailable)
            {
                uiButton.SetState(UIButtonColor.State.Normal, true);
                UIUtils.setGradient(backgroundSprite, false, true);
                availableScaleAnimation.enabled = true;
                availableScaleAnimation.PlayForward();
                this.buttonColider.enabled = true;
                locked.SetActive(false);
                available.SetActive(true);
                claimed.SetActive(false);
            }
            else
            {
                uiButton.SetState(UIButtonColor.State.Normal, true);
                UIUtils.setGradient(backgroundSprite);
                availableScaleAnimation.enabled = false;
                this.buttonColider.enabled = false;
                locked.SetActive(true);
                available.SetActive(false);
                claimed.SetActive(false);
            }
    }
    #endregion
    public void onClickedClaim()
    {
        notifyParentWithId(1);

        uiButton.SetState(UIButtonColor.State.Normal, true);
        // The collider is switched off straight away, so the button takes no more taps even before
        // refresh runs.
        this.buttonColider.enabled = false;

        refresh();
        FactorySound.factory().playAddCoins();
    }
}
