/*
 * Settings panel; on each show it sets removeDelegatesOnHide to false, refreshes the counters and
 * starts an internet connection check.
 */
using Random = UnityEngine.Random;
using UnityEngine;

public class SettingsGUI : TORVOROGuiPanelInterface {
    static public SettingsGUI create()
    {
        return create<SettingsGUI>("Panels/SettingsUI", "SettingsGUI");
    }

    public override void onShowUpdate()
    {
        removeDelegatesOnHide = false;
        updateCounters();
        TORVORO.checkInternetConnection();
    }
}
