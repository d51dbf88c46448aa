using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the Shop jobs (see Prefabs).
/// </summary>
public static class ShopPrefabs
{
    public static void Register()
    {
        // The teleport dialog's fixed buttons stand for bases 0-4, by baseBuildings index.
        TeleportGUI teleport = Prefabs.Of<TeleportGUI>("Prefab/Dialogs/DialogTeleportUI");
        teleport.basesTeleports = new BtnTeleportScript[SaveWorld.NUMBER_OF_BASES];
        for (int i = 0; i < teleport.basesTeleports.Length; i++)
        {
            teleport.basesTeleports[i] = Prefabs.Child<BtnTeleportScript>(teleport, "base" + i);
        }

        // The backpack's action tab shows the four action slots of the bottom bar.
        BackpackActionsChangeGUI actions = (BackpackActionsChangeGUI)Prefabs.Of<GameBackpackUI>("Panels/Game/BackpackUI").tabs[1];
        actions.btnActiveActions = new BtnBackpackActions[4];
        for (int i = 0; i < actions.btnActiveActions.Length; i++)
        {
            actions.btnActiveActions[i] = Prefabs.Child<BtnBackpackActions>(actions, "slot" + i);
        }

        // The game panel's life/fuel bar carries the compass that NavigationGUI switches on.
        FuelLifeUserBarScript bars = Prefabs.Child<FuelLifeUserBarScript>(Prefabs.Of<GameGUI>("Panels/Game/GameUI"), "lifeFuelBar");
        bars.gameObject.GetComponent<PlayerNavigationScript>();
        bars.lifeAnim = Prefabs.Child<TweenAlpha>(bars, "lifeAnim");
        bars.fuelAnim = Prefabs.Child<TweenAlpha>(bars, "fuelAnim");
    }
}
