/*
 * Wraps a DiamondsGUI inside the money panel and passes show updates and free money claims to it,
 * so both panels run the same pack and timer logic.
 */
using UnityEngine;

public class MoneyGUI : TORVOROGuiPanelInterface
{
    public DiamondsGUI moneyInsideUI;

    public static MoneyGUI create()
    {
        return TORVOROGuiPanelInterface.create<MoneyGUI>("Panels/MoneyUI", "MoneyUI");
    }

    public override void onShowUpdate()
    {
        base.onShowUpdate();
        this.updateCounters();
        this.moneyInsideUI.onShowUpdate();
    }

    public void onClaimFreeMoney()
    {
        moneyInsideUI.onClaimFreeMoney();
    }
}
