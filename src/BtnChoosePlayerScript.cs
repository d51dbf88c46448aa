/*
 * Shows one digger in a choose-or-unlock list, keyed by btnID. initButton fills in the sprite,
 * name and stars, then refresh toggles the unlock panel and its diamond and coin prices from the
 * digger's settings. Clicking an unlocked digger reports its id to the parent. Clicking a locked
 * one tries to pay both prices, and on success setPlayerChoosed unlocks the digger, saves the
 * config, shows a toast, notifies the parent and redraws.
 */
using UnityEngine;
using System;

public class BtnChoosePlayerScript : TORVOROButtonBaseScript {

    public UILabel lName;
    public ValueScript valueUnlockDiamonds;
    public ValueScript valueMoneyCost;
    public UI2DSprite diggerSprite;
    public UIGrid starGrid;

    public GameObject needToUnlock;


    #region OVERRIDES

    protected override void initButton()
    {
            diggerSprite.sprite2D = FactorySprite.factory().getDigger(this.btnID);
            lName.text = TextsUtils.getDiggerName(this.btnID);

            DiggerData diggerData = GC.diggerData(this.btnID);

            showStars(diggerData.getStars());
            refresh();

    }

    public override void refresh()
    {
        PlayerDiggerSettings digger = GC.digger(this.btnID);
        // With no settings for this id there is nothing to show, and the unlock panel keeps
        // whatever state it had.
        if (digger == null)
        {
            return;
        }

        if (!digger.isDiggerUnlocked)
        {
            needToUnlock.SetActive(true);

            long diamondsCost = digger.getData().diggers_unlock_cost_diamonds;
            // Each price is shown only when it is positive, so a digger that costs only coins
            // hides the diamond value, and one with both costs shows both.
            if (diamondsCost > 0)
            {
                valueUnlockDiamonds.show();
                valueUnlockDiamonds.initAs(GameIds.Ico_Diamonds, diamondsCost);
            }
            else
            {
                valueUnlockDiamonds.hide();
            }

            long coinsCost = digger.getData().diggers_unlock_cost_coins;
            if (coinsCost <= 0)
            {
                valueMoneyCost.hide();
            }
            else
            {
                valueMoneyCost.show();
                valueMoneyCost.initAsShort(GameIds.Ico_Coins, coinsCost);
            }

        }
        else
        {
            needToUnlock.SetActive(false);
        }
    }

    public void onClickedUnlockChoose()
    {
        if (GC.digger(this.btnID).isDiggerUnlocked)
        {
            //choose for heroes
            notifyParentWithId(this.btnID);
        }
        else
        {
            //unlock
            PlayerDiggerSettings digger = GC.digger(this.btnID);
            long diamondsCost = digger.getData().diggers_unlock_cost_diamonds;
            long moneyCost = digger.getData().diggers_unlock_cost_coins;
            // setPlayerChoosed runs when this call returns true, and also from the callback
            // whenever it reports success.
            if (GUtils.tryToBuyForMoneyAndDiamonds(moneyCost, diamondsCost, delegate (bool success)
                {
                    if (success)
                    {
                        setPlayerChoosed();
                    }
                }))
            {
                setPlayerChoosed();
                // No analytics event is sent for digger id 4.
                if (digger.diggerID != 4)//not last
                {
                    TORVOROAnalyticsUtils.onClickEvent("Unlocked Digger", string.Empty + digger.diggerID);
                }
            }
        }
    }

    private void setPlayerChoosed()
    {
        GC.digger(this.btnID).unlock();
        GC.get().saveConfig();

        CongratsUI.create().showTextIcoToast(FactorySprite.factory().getDigger(this.btnID), TORVOROLoc.Get("diggerui_unlocked_new_digger"), string.Empty + this.lName.text);

        //choose for heroes
        notifyParentWithId(-10);

        refresh();
    }

    public override void onShowTooltip()
    {
        // Passing true opens the tooltip in its max-level form.
        PlayerTooltip.showPlayerTooltip(this.btnID, true);
    }

    private void showStars(int number)
    {
        if (this.starGrid == null)
        {
            return;
        }
        // hideInactive is off while the stars are toggled and back on before repositionNow, so the
        // grid lays out only the stars left active. With 5 children and number 3, children 0 to 2
        // show and 3 to 4 hide.
        this.starGrid.hideInactive = false;
        int childCount = this.starGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            if (this.starGrid.GetChild(i) == null)
            {
                // A missing child ends the loop and leaves later children as they were.
                break;
            }
            if (i < number)
            {
                this.starGrid.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                this.starGrid.GetChild(i).gameObject.SetActive(false);
            }
        }
        this.starGrid.hideInactive = true;
        this.starGrid.enabled = true;
        this.starGrid.repositionNow = true;
    }

    #endregion
}
