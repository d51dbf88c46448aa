/*
 * Drives in-run base features through the same handlers that buttons and physics triggers call,
 * then checks the world, the currencies and, where it matters, the saved run. Run starts a live
 * run with chosen currencies and the base tutorial marked done. TouchBase reports the trigger
 * contact that brings up the base buttons, and SavedRunShows polls the save file until a check
 * passes. ItemLevels sets city item levels for the length of a using block and restores the
 * earlier array on Dispose. GiveBuildCost and Navigate prepare the build and compass tests.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of a run around the bases: action items, the backpack, the base shop,
/// building a base, teleport and navigation. Each starts from the call its prefab or the physics makes.
/// </summary>
[Collection("Game")]
public class BaseJobsTests
{
    public BaseJobsTests(GameFixture game)
    {
    }

    /// <summary>A live run, the digger on the surface at field (14, 0) beside the first base.</summary>
    public static SaveWorld Run(long money = 0, long diamonds = 0, long wood = 0)
    {
        GameFixture.StartRun();
        // 2 marks the base tutorial as done, so it does not open over the tests.
        PlayerPrefs.SetInt(TutorialTypes.BaseTutorial, 2);
        GC.game().money = money;
        GC.game().diamonds = diamonds;
        GC.game().wood = wood;
        // The returned world is the live run, so tests write backpack contents, fuel and bases
        // straight into it.
        return PlayerController.world();
    }

    /// <summary>The physics reports the digger inside the base's trigger.</summary>
    public static void TouchBase(BaseScript baseScript)
    {
        // Reports a trigger stay between the base's collider and the player's, the contact the
        // physics would report while the digger is inside.
        UnityHost.ReportTriggerStay(baseScript.GetComponent<Collider2D>(), InGameController.getPlayer().GetComponent<Collider2D>());
    }

    /// <summary>Waits until the run's save file shows what the test expects.</summary>
    public static bool SavedRunShows(Func<SaveWorld, bool> check)
    {
        return GameFixture.RunUntil(() =>
        {
            SaveWorld saved = GameFixture.SavedRun();
            // The save may not exist yet, so null counts as not yet shown.
            return saved != null && check(saved);
        }, 5);
    }

    /// <summary>Adds to the player's currencies the base build cost of the run's part, each less by less.</summary>
    public static void GiveBuildCost(long less)
    {
        // Adds each cost item's needValue minus less to its currency: with 0 the player gains
        // exactly the cost, with 1 one short of each item.
        foreach (TypeValueData item in GameData.getWorldPartFor(PlayerController.world().worldPart).baseBuildCost)
        {
            GUtils.changeValueFor(item.type, item.needValue - less);
        }
    }

    /// <summary>Chooses the search on GameGUI's navigation panel; gives the compass it drives.</summary>
    public static PlayerNavigationScript Navigate(CompasType type)
    {
        GameFixture.GameUI().onClickedNavigation();
        // The panel's entry for a type sits at the type's value minus one.
        GameFixture.Top<NavigationGUI>().getObjectAt((int)type - 1).GetComponent<BtnNavigationScript>().onClickedButton();
        // The compass script lives on GameGUI's lifeFuelBar child.
        return GameFixture.GameUI().transform.Find("lifeFuelBar").GetComponent<PlayerNavigationScript>();
    }

    /// <summary>City item levels set for a test and put back after it.</summary>
    public sealed class ItemLevels : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this copy of actionLevels is
        /// taken before any level is changed.
        /// </summary>
        private readonly int[] saved = (int[])GC.game().actionLevels.Clone();

        public ItemLevels(params (GameIds id, int level)[] levels)
        {
            foreach ((GameIds id, int level) in levels)
            {
                // actionLevels is indexed by the item id minus 200; the same offset indexes
                // activeBackpackActions.
                GC.game().actionLevels[(int)id - 200] = level;
            }
        }

        public void Dispose()
        {
            // Puts the copied array back in place of the edited one.
            GC.game().actionLevels = saved;
        }
    }

    [Fact]
    public void ABombBlowsUpTheFieldsAroundTheDiggerAndIsUsedUp()
    {
        SaveWorld world = Run();
        // PlaceDigger takes a positive depth while world fields use negative y, so the digger at
        // (20, 5) sits on field (20, -5).
        GameFixture.PlaceDigger(20, 5);
        // One bomb goes in the backpack; its level is set to 0 only for the duration of the use.
        world.activeBackpackActions[(int)GameIds.ActionBomb - 200] = 1;

        using (new ItemLevels((GameIds.ActionBomb, 0)))
        {
            Assert.True(GUtils.executeActionWithId(GameIds.ActionBomb));
        }
        // The four orthogonal neighbours of (20, -5) must turn into explosion.
        foreach ((int x, int y) in new[] { (21, -5), (19, -5), (20, -4), (20, -6) })
        {
            Assert.Equal(MineralType.MineralExplosion, GameWorldHelper.getWorld(x, y));
        }
        // Level 0 is the plus of radius 1: the diagonals stay.
        Assert.NotEqual(MineralType.MineralExplosion, GameWorldHelper.getWorld(21, -6));
        Assert.Equal(0, PlayerController.get().getActionNumberForId(GameIds.ActionBomb));

        // With no bomb left, the call returns false and the field set here stays as ground only.
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 21, -5);
        Assert.False(GUtils.executeActionWithId(GameIds.ActionBomb));
        Assert.Equal(MineralType.MineralGroundOnly, GameWorldHelper.getWorld(21, -5));
    }

    [Fact]
    public void ThrowingAwayAMineralAndChoosingTheActionSlotsIsSaved()
    {
        SaveWorld world = Run();
        // Two of mineral 3, so one removal leaves 1.
        world.activeBackpackMinerals[3] = 2;
        GameFixture.GameUI().onClickedBackpack();
        GameBackpackUI backpack = GameFixture.Top<GameBackpackUI>();
        BackpackGUI minerals = (BackpackGUI)backpack.tabs[0];

        GameFixture.Button<BtnBackpackMineral>(minerals.grid, 3).onRemoveItemIn();
        Assert.Equal(1, world.activeBackpackMinerals[3]);

        backpack.openTab(1);
        BackpackActionsChangeGUI actions = (BackpackActionsChangeGUI)backpack.tabs[1];
        // Choosing item 2 and then item 0 fills the active slots in that order; 255 marks an empty
        // slot.
        GameFixture.Button<BtnBackpackActionsChoose>(actions.grid, 2).onClickedButton();
        GameFixture.Button<BtnBackpackActionsChoose>(actions.grid, 0).onClickedButton();
        Assert.Equal(new byte[] { 2, 0, 255, 255 }, world.activeUserChoosedActions);
        // Removing the first slot empties it without moving item 0 up.
        actions.btnActiveActions[0].onClickedRemoveButton();
        Assert.Equal(new byte[] { 255, 0, 255, 255 }, world.activeUserChoosedActions);
        // The run is saved later, so the check waits until the file shows the slots and the
        // thrown-away mineral.
        Assert.True(SavedRunShows(saved => saved.activeUserChoosedActions[0] == 255 && saved.activeUserChoosedActions[1] == 0 && saved.activeBackpackMinerals[3] == 1));
    }

    [Fact]
    public void InsideABuiltBaseTheShopSellsMineralsRefillsAndRepairs()
    {
        SaveWorld world = Run(money: 1000);
        // The start base is already built, so touching it offers entry and not building.
        TouchBase(InGameController.getGameWorld().baseContrl.startBase);
        Assert.True(GameFixture.GameUI().shopButtonsScript.buttons[(int)ShopButtons.EnterBase].activeSelf);
        Assert.False(GameFixture.GameUI().shopButtonsScript.buttons[(int)ShopButtons.BuildBase].activeSelf);
        world.activeBackpackMinerals[2] = 5;
        world.activeFuel = 10;
        world.activeLife = 70;

        GameFixture.GameUI().onClickedBaseShopEnter();
        GameShopUI shop = GameFixture.Top<GameShopUI>();
        // The shop pauses the game while it is open; closing it must leave the run live again.
        Assert.Equal(0f, Time.timeScale);
        RepairFuelSellGUI repair = (RepairFuelSellGUI)shop.openTab(ShopGuiTabByID.TAB_REPAIR_FUEL_SELL).tabs[0];
        // The sale price of mineral 2 in this world, so selling all five adds five times that
        // price.
        long price = (long)GUtils.getMineralValueFor(2, world.world);
        repair.onClickedSellAllMinerals();
        Assert.Equal(1000 + 5 * price, GC.game().money);
        Assert.Equal(0, world.activeBackpackMinerals[2]);

        // 40 fuel missing: (40 - 10) * 4 + 20; 5 life missing: 5 * 2.
        repair.onClickedRefill();
        repair.onClickedRepair();
        Assert.Equal(1000 + 5 * price - 140 - 10, GC.game().money);
        Assert.Equal(PlayerController.get().getMaxFuel(), world.activeFuel);
        Assert.Equal(PlayerController.get().getMaxLife(), world.activeLife);

        shop.onClickClose();
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void TheShopSellsAnActionItemForCoins()
    {
        SaveWorld world = Run(money: 100);
        using ItemLevels levels = new ItemLevels((GameIds.ActionDynamite, 0));
        GameFixture.GameUI().onClickedBaseShopEnter();
        // Tab 1 of the diggers-basic shop tab is the action shop.
        BuyActionsGUI buy = (BuyActionsGUI)((GameShopUI)TORVORO.getActivePanel()).openTab(ShopGuiTabByID.TAB_DIGGERS_BASIC).tabs[1];

        GameFixture.Button<BtnBuyActionScript>(buy.grid, 0).onClickedButton();
        // The first grid button buys action 0 at its in-game coin cost and puts one into backpack
        // slot 0.
        Assert.Equal(100 - GameData.getActionFor(0).actions_cost_in_game, GC.game().money);
        Assert.Equal(1, world.activeBackpackActions[0]);
        Assert.True(SavedRunShows(saved => saved.activeBackpackActions[0] == 1));
    }

    [Fact]
    public void TheDiamondDialogRefillsTheMissingShareOfFuel()
    {
        SaveWorld world = Run(diamonds: 20);
        // Half the max fuel, so the dialog prices half a refill.
        world.activeFuel = PlayerController.get().getMaxFuel() / 2;
        GameFixture.GameUI().onClickedLifeFuel();
        RepairRefuelDialog dialog = GameFixture.Top<RepairRefuelDialog>();
        // Half the fuel missing: half of fastRepairRefillCost[1]; life is full, so no repair.
        Assert.Equal(TORVORO.data().getIArrayValue("fastRepairRefillCost", 1, 0) / 2, dialog.actualCostFuel);
        Assert.False(dialog.btnRepair.activeSelf);

        dialog.onClickedBuyFuel();
        // The dialog's own computed cost is what comes off the 20 diamonds.
        Assert.Equal(20 - dialog.actualCostFuel, GC.game().diamonds);
        Assert.Equal(PlayerController.get().getMaxFuel(), world.activeFuel);
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void NearAnUnbuiltBaseTheBaseIsBuiltForItsCost()
    {
        SaveWorld world = Run(money: 500, wood: 1);
        // The currencies receive exactly the build cost, so after the build money and wood are
        // back at 500 and 1.
        GiveBuildCost(0);
        BuildData base1 = world.baseBuildings[1];
        // Standing on base 1's teleport field makes base 1 the base to build.
        GameFixture.PlaceDigger(base1.baseTeleportX, base1.baseTeleportY);
        BaseScript near = InGameController.getGameWorld().baseContrl.baseToBuild;
        Assert.Equal(1, near.getBaseId());
        TouchBase(near);
        Assert.True(GameFixture.GameUI().shopButtonsScript.buttons[(int)ShopButtons.BuildBase].activeSelf);

        GameFixture.GameUI().onClickedBaseBuild();
        BuildBaseGUI dialog = GameFixture.Top<BuildBaseGUI>();
        Assert.True(dialog.btnBuildBase.activeSelf);
        dialog.onClickedBuild();
        Assert.True(base1.isBuild);
        Assert.Equal(500, GC.game().money);
        Assert.Equal(1, GC.game().wood);
        // The build-bases goal counts only in parts that have it.
        bool counted = Array.Exists(GameData.getWorldPartFor(world.worldPart).availableGoals, goal => goal.type == GameIds.Goal_Build_Bases);
        // Goal values are indexed by the goal id minus 100.
        Assert.Equal(counted ? 1 : 0, world.getGoalValueFor((int)GameIds.Goal_Build_Bases - 100));
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void TheTeleportDialogMovesTheDiggerToABuiltBase()
    {
        SaveWorld world = Run();
        BuildData base1 = world.baseBuildings[1];
        // Marking base 1 as built is enough for the dialog to offer it.
        base1.isBuild = true;
        GameFixture.GameUI().onClickedTeleport();
        TeleportGUI teleport = GameFixture.Top<TeleportGUI>();

        // Dialog entries follow base indexes, so entry 1 is base 1.
        teleport.basesTeleports[1].onClickedButton();
        Player player = InGameController.getPlayer();
        Assert.Equal(base1.baseTeleportX, player.getPlayerFieldX());
        // The player's field y is the negative of the stored teleport y.
        Assert.Equal(-base1.baseTeleportY, player.getPlayerFieldY());
        // After the teleport the player waits for the map at the new place, and the run goes on
        // once that wait ends.
        Assert.True(GameFixture.RunUntil(() => !player.isWaitingForMap(), 3));
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void OnABuiltTeleportStationTheTeleportButtonShowsAndOpensTheTeleportDialog()
    {
        SaveWorld world = Run();
        using ItemLevels levels = new ItemLevels((GameIds.ActionStationTeleport, 0));
        // The station is built with the digger at (40, 5), on field (40, -5).
        GameFixture.PlaceDigger(40, 5);
        world.activeBackpackActions[(int)GameIds.ActionStationTeleport - 200] = 1;
        Assert.True(GUtils.executeActionWithId(GameIds.ActionStationTeleport));
        // Two frames let the UI notice the station under the digger.
        GameFixture.RunFrames(2);
        Assert.True(GameFixture.GameUI().shopButtonsScript.btnTeleport.activeSelf);
        GameFixture.GameUI().onClickedTeleport();
        // Teleporting to base 0 moves the digger off the station, so the teleport button hides.
        GameFixture.Top<TeleportGUI>().basesTeleports[0].onClickedButton();
        Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 3));
        Assert.False(GameFixture.GameUI().shopButtonsScript.btnTeleport.activeSelf);
    }

    [Fact]
    public void TheCompassPointsToTheNearestBaseAndSwitchesOffOnArrival()
    {
        SaveWorld world = Run();
        // Choosing the nearest-base search also sets the run's compasType.
        PlayerNavigationScript compass = Navigate(CompasType.compasFindNearBase);

        Assert.True(GameFixture.RunUntil(() => compass.childWithArrow.activeSelf, 3));
        Assert.Equal(CompasType.compasFindNearBase, world.compasType);
        // The digger at x 14.5 is 4 units from the first base at x 10.
        Assert.Equal("4", compass.tvDistance.text);

        // On field 11, next to the base at x 10, the digger counts as arrived and the compass
        // switches to none.
        GameFixture.PlaceDigger(11, 0);
        Assert.True(GameFixture.RunUntil(() => world.compasType == CompasType.compasNone, 3));
    }
}
