/*
 * Opens the shared diamonds and money shop prefab as a shop panel and refreshes counters when
 * shown.
 */
using UnityEngine;

public class GemsGUI : TORVOROGuiShopPanel
{
    public static GemsGUI create()
    {
        return TORVOROGuiPanelInterface.create<GemsGUI>("Panels/DiamondsMoneyUI", "GemsGUI");
    }

    public override void onShowUpdate()
    {
        base.onShowUpdate();
        this.updateCounters();
    }
}
