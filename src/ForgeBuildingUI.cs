/*
 * Builds the forge panel from the "Panels/Game/ForgeBuildingUI" prefab through the shared panel
 * factory.
 */
using UnityEngine;

public class ForgeBuildingUI : RapidPanel
{
    
    public static ForgeBuildingUI create()
    {
        return TORVOROGuiPanelInterface.create<ForgeBuildingUI>("Panels/Game/ForgeBuildingUI", "ForgeBuildingUI");
    }

}
