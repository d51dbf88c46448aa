/*
 * Shows a short celebration overlay in one of three forms: a burst of yellow star particles, a
 * reward toast at the bottom, or a popup with an icon and text. Every show method calls onShow,
 * activates just its own child and returns the panel, so callers can chain calls or drive several
 * forms on one instance, as RewardGUI does with stars and toast. The star and toast forms schedule
 * their end callback through GC.get().onPostStart, while the popup forms leave timing to the popup
 * itself. Hiding saves the game and then stops and deactivates all three children.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class CongratsUI : TORVOROGuiPanelInterface
{
    public static CongratsUI create()
    {
        return create<CongratsUI>("Panels/CongratsPanelUI", "CongratsPanelUI");
    }

    public TORVOROStartStopParticleScript yellowStars;
    public RewardBottomPopup rewardToast;
    public CongratsTextWithIconPopup congratsPopup;

    public override void onAwake(TORVOROData data)
    {
        initAll();
    }

    private void initAll()
    {
        // Stops and hides every child so each show starts from the same state; this runs on awake
        // and again on every hide.
        yellowStars.stopParticles();
        rewardToast.hideReward();
        congratsPopup.hidePopup();
        yellowStars.gameObject.SetActive(false);
        rewardToast.gameObject.SetActive(false);
        congratsPopup.gameObject.SetActive(false);
    }

    public CongratsUI showAsStars(int time, RunOnThread delEnd)
    {
        onShow();
        yellowStars.gameObject.SetActive(true);
        yellowStars.playParticles(() =>
        {
            yellowStars.stopParticles();
        });
        // The end callback is padded by 500, so a time of 0 schedules delEnd at 500.
        GC.get().onPostStart(time + 500, delEnd);
        return this;
    }

    public CongratsUI showToast(Sprite spriteToShow, string textToShow, string title, int timeToHide, RunOnThread delEnd)
    {
        onShow();
        rewardToast.gameObject.SetActive(true);
        rewardToast.showRewardCollected(spriteToShow, textToShow, title, timeToHide);
        // Uses the same padding as the stars: a timeToHide of 1000 schedules delEnd at 1500.
        GC.get().onPostStart(500 + timeToHide, delEnd);
        return this;
    }

    public CongratsUI showTextIcoToast(Sprite spriteToShow, string title, string bottomTitle, OnEndParticleSystemDelegate finishDelegate = null)
    {
        onShow();
        congratsPopup.gameObject.SetActive(true);
        congratsPopup.showPopup(spriteToShow, bottomTitle, title, finishDelegate);
        return this;
    }

    public CongratsUI showTextIcoToastWithoutClose(Sprite spriteToShow, string title, string bottomTitle, OnEndParticleSystemDelegate finishDelegate = null)
    {
        onShow();
        congratsPopup.gameObject.SetActive(true);
        // Differs from showTextIcoToast only in the extra false passed to showPopup.
        congratsPopup.showPopup(spriteToShow, bottomTitle, title, false, finishDelegate);
        return this;
    }

    public override void onHide()
    {
        base.onHide();
        // The save runs before the reset, so every close of this panel persists the game state.
        GC.get().saveGame();
        initAll();
    }
}
