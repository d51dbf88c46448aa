/*
 * Level-up panel that shows the new level number and the diamonds-per-level value. It then plays
 * the reward presentation: two pulsing scale effects, a sprite animation, confetti and a sound,
 * with the tap-to-hide button and the reward panel fading in after 500. The panel is set to be
 * destroyed when hidden. Awake and the hide button both run hidePopup, which stops the confetti,
 * shrinks the experience panel to zero scale and resets the animated parts.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class NewLevelPanelUI : TORVOROGuiPanelInterface
{
    public static NewLevelPanelUI create()
    {
        NewLevelPanelUI panel = create<NewLevelPanelUI>("Panels/NewLevelPanelUI", "NewLevelPanelUI");
        panel.destroyOnHide = true;
        return panel;
    }

    public RapidStartStopParticleScript confetiParticle;

    public GameObject expPanel;
    public TORVOROShowScript btnTapToHide;
    public TORVOROShowScript rewardPanel;
    public TORVOROShowScript pulseOne;
    public TORVOROShowScript pulseTwo;
    public Animator animatorSprite;
    public UILabel lNewLevel;
    public UILabel lDiamondsToAdd;

    public override void onAwake(TORVOROData data)
    {
        hidePopup();
    }

    public NewLevelPanelUI showWithLevel(int newLevel)
    {
        // Displays the configured diamondsPerLevel value, or 0 when it is not set; no diamonds are
        // added in this class.
        lDiamondsToAdd.text = string.Empty + TORVORO.data().getInt("diamondsPerLevel", 0);
        lNewLevel.text = TORVOROLoc.Get("newlevelpanelui_reached_new_level") + " " + newLevel;
        onShow();
        showPopup();
        GC.get().refreshCounters();
        return this;
    }

    protected void showPopup()
    {
        this.gameObject.SetActive(true);

        btnTapToHide.reset();
        if (rewardPanel != null)
        {
            rewardPanel.reset();
        }
        // The button is reset and hidden first, so it is not visible before the delayed fade-in.
        btnTapToHide.gameObject.SetActive(false);

        // The two pulses bounce from 0.9 and 0.87 scale up to full size, with different last
        // arguments.
        pulseOne.playBouncing(new Vector3(0.9f,0.9f,1f), Vector3.one, 2.0f);
        pulseTwo.playBouncing(new Vector3(0.87f, 0.87f, 1f), Vector3.one, 1.7f);

        // StopAllCoroutines ends every coroutine running on this component before the sprite
        // animation restarts at normalized time 0.
        StopAllCoroutines();
        animatorSprite.Play("showNewUnlockedSpriteAnim", 0, 0f);

        this.onPostStart(500, () =>
        {
            btnTapToHide.gameObject.SetActive(true);
            btnTapToHide.playFadeIn(() =>
            {
                btnTapToHide.playBouncing(Vector3.one, new Vector3(0.9f, 0.9f, 1f), 2.0f);
            });
            if (rewardPanel != null)
            {
                // rewardPanel is optional, and every use of it checks for null first.
                rewardPanel.playFadeIn(null);
            }
        });

        FactorySound.factory().playFoundNewItem();
        confetiParticle.playParticles(null);
    }

    protected void hidePopup()
    {
        confetiParticle.stopParticles();
        expPanel.transform.localScale = Vector3.zero;

        btnTapToHide.reset();
        if (rewardPanel != null)
        {
            rewardPanel.reset();
        }
        pulseOne.reset();
        pulseTwo.reset();
    }

    public void onClickedHidePopup()
    {
        hidePopup();
        onClickClose();
    }
}
