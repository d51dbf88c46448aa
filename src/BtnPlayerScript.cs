/*
 * Drives a digger's unlock-or-upgrade button. refresh picks one of three looks: locked with a
 * diamond unlock price, unlocked with an upgrade price and level panel, or the full look at max
 * level. The click handler charges the matching diamond cost and then unlocks or upgrades the
 * digger.
 */
using UnityEngine;
using System;

public class BtnPlayerScript : TORVOROButtonBaseScript { 

    public GameObject goNormal;
    public GameObject goFull;
    public UILabel lName;
    public IcoValueScript icoValue;
    public UI2DSprite diggerSprite;
    public UILabel lBtnText;
    public LevelPanelScript levelScript;


    #region OVERRIDES
    protected override void initButton()
    {
            // The amount starts at 0, and refresh replaces it with the real unlock or upgrade
            // price.
            icoValue.initAs(GameIds.Ico_Diamonds, 0);
            this.diggerSprite.sprite2D = FactorySprite.factory().getDigger(this.btnID);
            this.lName.text = TextsUtils.getDiggerName(this.btnID);
        refresh();
    }

    public override void refresh()
    {
        if (!GC.digger(this.btnID).isUnlocked())
        {
            // A locked digger has no level, so the level panel is hidden.
            levelScript.gameObject.SetActive(false);

            goNormal.SetActive(true);
            goFull.SetActive(false);
            lBtnText.text = TORVOROLocalization.Get("diggerui_btn_unlock");

            long cost = GC.digger(this.btnID).getData().diggers_unlock_cost_diamonds;

            icoValue.refreshAs(cost);
        }
        else
        {
            int curLevel = GC.digger(this.btnID).getCurrentLevel();
            levelScript.gameObject.SetActive(true);

            levelScript.showLevel(curLevel);

            // At max level the upgrade button gives way to the goFull object and no price is
            // shown.
            if(GC.digger(this.btnID).isMaxDiggerLevel())
            {
                goNormal.SetActive(false);
                goFull.SetActive(true);
            }
            else
            {
                goNormal.SetActive(true);
                goFull.SetActive(false);
                lBtnText.text = TORVOROLocalization.Get("diggerui_btn_upgrade");
                icoValue.refreshAs(GC.digger(this.btnID).getCostForUpdate());
            }
           
        }
    }

    public void onClickedUnlockChoose()
    {
        // The cost comes from the same state checks that refresh uses, so the charge matches the
        // price on screen.
        long diamondsCost = 0;

        if (!GC.digger(this.btnID).isUnlocked())
        {
            diamondsCost = GC.digger(this.btnID).getData().diggers_unlock_cost_diamonds;
        }
        else
        {
            if(GC.digger(this.btnID).isMaxDiggerLevel())
            {
                //is max level, can't upgrade
                return;
            }
            
            diamondsCost = GC.digger(this.btnID).getCostForUpdate();
            
        }

        // The callback does nothing, so the unlock or upgrade happens only when this call itself
        // returns true.
        if (GUtils.tryToBuyForDiamonds(diamondsCost, delegate (bool success)
            {
                
            }))
        {
            // The digger has not changed since the cost was chosen, so this check takes the same
            // branch as the one above.
            if (!GC.digger(this.btnID).isUnlocked())
            {
                GC.digger(this.btnID).unlock();
            }
            else
            {
                GC.digger(this.btnID).upgradeDiggerLevel();
            }
            
            refresh();
            notifyParentWithId(-1);//nevoie de refresh
        }
    }

    public override void onShowTooltip()
    {
        PlayerTooltip.showPlayerTooltip(this.btnID, false);
    }

    #endregion
}
