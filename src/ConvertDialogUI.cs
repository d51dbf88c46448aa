/*
 * Dialog that covers a money shortfall with diamonds. onShowAs records the total cost, plans to
 * spend all of the player's current money, and has recount price the rest in diamonds at a tiered
 * rate. onClickedBuy deducts both amounts and calls the delegate with true, while cancel closes
 * and calls it with false. The rates come from the "moneyConverter" data array.
 */
using System;
using UnityEngine;

public class ConvertDialogUI : RapidPanel
{
    public UIGrid gridView;

    public IcoValueScript icoDiamonds;
    public IcoValueScript icoMoney;
    public IcoValueScript icoWoods;

    /// <summary>
    /// These defaults are replaced in onAwake only when "moneyConverter" has exactly three entries:
    /// the first rate, the second rate and the threshold between them.
    /// </summary>
    private float diamondsPerCoin = 0.0025f;
    private float secondDiamondsPerCoin = 0.0001f;
    private float firstStep = 150000f;

    private DelegateOnFinishBuying buyDelegate;
    private long totalMoneyNeeded;
    private long spendMoney;
    private long spendDiamond;

    public static ConvertDialogUI create()
    {
        return TORVOROGuiPanelInterface.create<ConvertDialogUI>("Prefab/Dialogs/DialogConvertUI", "DialogConvertUI");
    }

    public override void onAwake(TORVOROData data)
    {
        float[] coinsConvert = data.getFArray("moneyConverter");
        if (coinsConvert != null && coinsConvert.Length == 3)
        {
            diamondsPerCoin = coinsConvert[0];
            secondDiamondsPerCoin = coinsConvert[1];
            firstStep = coinsConvert[2];
        }

        icoDiamonds.hideObj();
        icoMoney.hideObj();
        icoWoods.hideObj();

        this.gridView.enabled = true;
        this.gridView.repositionNow = true;
    }

    public ConvertDialogUI onShowAs(long costInMoney, DelegateOnFinishBuying onBuyDelegate)
    {
        return this.onShowAs(costInMoney, 0, onBuyDelegate);
    }

    public ConvertDialogUI onShowAs(long costInMoney, long startCostInDiamonds, DelegateOnFinishBuying onBuyDelegate)
    {
        ConvertDialogUI window = (ConvertDialogUI)this.onShow();

        this.buyDelegate = onBuyDelegate;
        this.totalMoneyNeeded = costInMoney;

        this.spendMoney = GC.game().money;
        // recount adds onto this starting diamond cost rather than replacing it.
        this.spendDiamond = startCostInDiamonds;

        this.icoWoods.hideObj();

        recount();

        return window;
    }

    private void recount()
    {
        // Example: a cost of 200000 with 10000 money gives a difference of 190000, above 150000.
        // That is 150000 × 0.0025 = 375 plus 40000 × 0.0001 = 4, so 379 diamonds are added. When
        // money exceeds the cost the difference is negative and lowers spendDiamond.
        float difMoney = totalMoneyNeeded - spendMoney;

        if (difMoney > firstStep)
        {
            difMoney -= firstStep;
            spendDiamond += (long)(firstStep * diamondsPerCoin);
            spendDiamond += (long)(difMoney * secondDiamondsPerCoin);
        }
        else
        {
            spendDiamond += (long)(difMoney * diamondsPerCoin);
        }

        // At least one diamond is always charged, even when money alone would cover the cost.
        if (spendDiamond <= 1)
        {
            spendDiamond = 1;
        }

        // The money icon is shown only when some money is being spent.
        if (spendMoney <= 0)
        {
            this.icoDiamonds.showObj();
            this.icoMoney.hideObj();
            this.icoDiamonds.refreshAs(spendDiamond);
        }
        else
        {
            this.icoDiamonds.showObj();
            this.icoMoney.showObj();
            this.icoDiamonds.refreshAs(spendDiamond);
            this.icoMoney.refreshAsText(GUtils.formatMoney(spendMoney));
        }

        this.gridView.enabled = true;
        this.gridView.repositionNow = true;
    }

    public void onClickedBuy()
    {
        // With too few diamonds the gem store opens and counters refresh when it closes. This
        // dialog stays open and the delegate is not called.
        if (!GUtils.isAwailableForPlayerDiamonds(spendDiamond))
        {
            GemsGUI.create().onShow().openTab(0).setDelegate((int dialogId, TORVORODialogButtonType dialogReturnType) =>
            {
                GC.get().refreshCounters();
            });
            return;
        }

        // All of spendMoney is deducted, which is the whole money balance read when the dialog was
        // shown.
        GUtils.changeValueFor(GameIds.Ico_Diamonds, -spendDiamond);
        GUtils.changeValueFor(GameIds.Ico_Coins, -spendMoney);

        this.onHide();
        if (this.buyDelegate != null)
        {

            this.buyDelegate(true);
        }
    }

    public void onClickedCancel()
    {
        this.onClickClose();
        if (this.buyDelegate != null)
        {
            this.buyDelegate(false);
        }
    }
}
