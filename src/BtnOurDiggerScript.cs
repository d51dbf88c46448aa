/*
 * Shows one of the player's diggers with its sprite, upgrade count, level and star rating. It
 * forwards clicks to the parent with its btnID and lets the parent mark it as selected by
 * recolouring the background aura.
 */
using UnityEngine;
using System;
using Spine.Unity;

public class BtnOurDiggerScript : TORVOROButtonBaseScript {

    public UILabel lUpgrades;
    public UILabel lLevel;
    public UI2DSprite diggerSprite;
    public UIGrid starsGrid;

    public UI2DSprite backgroundAura;

    #region OVERRIDES

    protected override void initButton()
    {        
            PlayerDiggerSettings digger = GC.game().getDigger(this.btnID);
            this.diggerSprite.sprite2D = FactorySprite.factory().getDigger(this.btnID);
            this.lUpgrades.text = string.Empty + digger.getCurrentUpgrades();
            // Levels are stored from zero, so a current level of 0 is shown as level 1.
            this.lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (digger.getCurrentLevel() + 1);

        DiggerData diggerData = GC.diggerData(this.btnID);

        showStars(diggerData.getStars());
    }

    public void setButtonAsSelected(bool isSelected)
    {
        if (isSelected)
        {
            // White marks the selected digger, and every other button gets the orange default.
            backgroundAura.color = Color.white;
        }
        else
        {
            backgroundAura.color = DefaultValues.ORANGE;
        }
    }
    private void showStars(int number)
    {
        // The first number children become active and the rest inactive, then the grid repositions
        // with inactive ones hidden. An empty child slot stops the loop.
        this.starsGrid.hideInactive = false;
        int childCount = this.starsGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            if (this.starsGrid.GetChild(i) == null)
            {
                break;
            }
            if (i < number)
            {
                this.starsGrid.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                this.starsGrid.GetChild(i).gameObject.SetActive(false);
            }
        }
        this.starsGrid.hideInactive = true;
        this.starsGrid.enabled = true;
        this.starsGrid.repositionNow = true;
    }

    #endregion

    public void onClickedDigger()
    {
            notifyParentWithId(this.btnID);
    }

}
