/*
 * Fills the dig scene's panel prefabs so the game's code finds its tab, button and template arrays
 * where it indexes them. It also builds the dig world, whose field template carries the blast
 * effects. Register must run before AroundPrefabs and ShopPrefabs, because they cast entries of
 * the tabs arrays set here, and Prefabs.Register calls them in that order.
 */
using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the dig scene (see Prefabs).
/// </summary>
public static class RunPrefabs
{
    public static void Register()
    {
        ShopButtonsScript shopButtons = Prefabs.Of<GameGUI>("Panels/Game/GameUI").shopButtonsScript;
        // Index 0 is the build button and index 1 the enter button.
        shopButtons.buttons = new GameObject[] { Prefabs.Child<Transform>(shopButtons, "build").gameObject, Prefabs.Child<Transform>(shopButtons, "enter").gameObject };

        GameShopUI shop = Prefabs.Of<GameShopUI>("Panels/Game/ShopUI");
        BuyActionsGUI buyActions = Prefabs.Child<BuyActionsGUI>(shop, "buy");
        Prefabs.GridItem<BtnBuyActionScript>(buyActions);
        shop.tabs = new TORVOROGuiPanelInterface[] { Prefabs.Child<RepairFuelSellGUI>(shop, "repair"), buyActions };

        GameBackpackUI backpack = Prefabs.Of<GameBackpackUI>("Panels/Game/BackpackUI");
        BackpackGUI minerals = Prefabs.Child<BackpackGUI>(backpack, "minerals");
        Prefabs.GridItem<BtnBackpackMineral>(minerals);
        // Tab 1 is the actions tab, which ShopPrefabs later casts to BackpackActionsChangeGUI and
        // fills with its slots.
        backpack.tabs = new TORVOROGuiPanelInterface[] { minerals, Prefabs.Child<BackpackActionsChangeGUI>(backpack, "actions") };

        GameUserUI user = Prefabs.Of<GameUserUI>("Panels/Game/UserUI");
        AchievementsGUI achievements = Prefabs.Child<AchievementsGUI>(user, "achievements");
        Prefabs.GridItem<BtnAchievementsScript>(achievements);
        // Tab 2 must be the PuzzleUI, since AroundPrefabs casts tabs[2] to it to set its grid
        // item.
        user.tabs = new TORVOROGuiPanelInterface[] { Prefabs.Child<PlayerStatsGUI>(user, "stats"), achievements, Prefabs.Child<PuzzleUI>(user, "puzzles") };

        RespawnGUI respawn = Prefabs.Of<RespawnGUI>("Panels/Game/RespawnUI");
        respawn.itemsWithLostCount = new IcoValueScript[] { Prefabs.Child<IcoValueScript>(respawn, "coins"), Prefabs.Child<IcoValueScript>(respawn, "minerals"), Prefabs.Child<IcoValueScript>(respawn, "items") };
    }

    /// <summary>
    /// The dig scene's world, its field template holding the blast effects the tiles play
    /// (0 explosion, 1 small explosion) before the pool is cloned from it.
    /// </summary>
    public static GameWorld World()
    {
        GameObject placeholder = UnityHost.CreatePlaceholder("GameWorld");
        // The placeholder stays inactive while the emitter's array is filled, so whatever runs
        // when it activates finds both effects in place.
        placeholder.SetActive(false);
        GameWorld world = placeholder.GetComponent<GameWorld>();
        FieldParticleEmiterScript emitter = world.oneLineXObj.insideScript.fieldScript.emitter;
        emitter.particles = new StartStopParticleScript[] { Prefabs.Child<StartStopParticleScript>(emitter, "explosion"), Prefabs.Child<StartStopParticleScript>(emitter, "smallExplosion") };
        placeholder.SetActive(true);
        return world;
    }
}
