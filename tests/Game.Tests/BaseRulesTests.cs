/*
 * Checks the game rules the base jobs depend on, one scenario per test: item refills, repairs and
 * auras by item level; station teleport and holder placement; the teleport item; blasting while
 * moving; backpack removal and slot choice; mineral sale prices; repair pricing; shop purchase
 * limits; base building; the teleport dialog; and the compass. Each test starts a fresh run
 * through BaseJobsTests.Run and changes the live SaveWorld, game state and UI panels directly.
 * Give and CloseMessage are the shared steps: one puts items straight into the backpack counts,
 * the other confirms that a refusal showed the right message.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and refusals the base jobs rest on (see BaseJobsTests).
/// </summary>
[Collection("Game")]
public class BaseRulesTests
{
    public BaseRulesTests(GameFixture game)
    {
    }

    /// <summary>
    /// Backpack action counts are stored at slot id - 200. Each id passed in raises its slot by
    /// one, so a repeated id counts once per repeat: three ActionStationTeleport entries raise that
    /// slot by 3. The array returned is the world's own array, so the tests can read counts from it
    /// after actions spend items.
    /// </summary>
    private static short[] Give(params GameIds[] items)
    {
        short[] actions = PlayerController.world().activeBackpackActions;
        foreach (GameIds id in items)
        {
            // The counts add to what the run already holds; nothing is reset here.
            actions[(int)id - 200]++;
        }
        return actions;
    }

    /// <summary>Checks the message dialog on top shows the text of key and taps its OK.</summary>
    private static void CloseMessage(string key)
    {
        // The localized text of the key must match the label exactly. Tapping OK afterwards
        // dismisses the dialog so the next step sees the run again.
        TORVORODialogBase dialog = GameFixture.Top<TORVORODialogBase>();
        Assert.Equal(TORVOROLoc.Get(key), dialog.lMessage.text);
        dialog.onClickedOK();
    }

    [Fact]
    public void ItemLevelsSetTheSizeOfRefillsRepairsAndAuras()
    {
        // Every amount asserted below is set by the item levels in the using block, not by the
        // digger's stats, apart from the huge refill and huge repair, which scale with the
        // maximums read here.
        SaveWorld world = BaseJobsTests.Run();
        GameFixture.PlaceDigger(30, 5);
        float maxFuel = PlayerController.get().getMaxFuel();
        float maxLife = PlayerController.get().getMaxLife();
        // Starting both at 1 leaves room below the maximums for every refill and repair in the
        // block, so none of them is clipped before the last check.
        world.activeFuel = 1;
        world.activeLife = 1;
        Give(GameIds.ActionFuel, GameIds.ActionHugeFuel, GameIds.ActionRepairTools, GameIds.ActionHugeRepairTools, GameIds.ActionGoldenDrill, GameIds.ActionArmorGas);
        // Each item gets its own level for the block, so one test covers several level-to-amount
        // rules at once.
        using (new BaseJobsTests.ItemLevels((GameIds.ActionFuel, 0), (GameIds.ActionHugeFuel, 1), (GameIds.ActionRepairTools, 1),
            (GameIds.ActionHugeRepairTools, 0), (GameIds.ActionGoldenDrill, 2), (GameIds.ActionArmorGas, 0)))
        {
            GUtils.executeActionWithId(GameIds.ActionFuel);
            // Fuel at level 0 adds a flat 5: 1 becomes 6.
            Assert.Equal(1 + 5, world.activeFuel);
            GUtils.executeActionWithId(GameIds.ActionHugeFuel);
            // Huge fuel at level 1 adds 30 % of the maximum fuel on top of the 6 already there.
            // The float is compared to 3 decimals.
            Assert.Equal(1 + 5 + maxFuel * 0.3f, world.activeFuel, 3);
            GUtils.executeActionWithId(GameIds.ActionRepairTools);
            // Repair tools at level 1 add a flat 10 life: 1 becomes 11.
            Assert.Equal(1 + 10, world.activeLife);
            GUtils.executeActionWithId(GameIds.ActionHugeRepairTools);
            // Huge repair tools at level 0 add 20 % of the maximum life.
            Assert.Equal(1 + 10 + maxLife * 0.2f, world.activeLife, 3);
            GUtils.executeActionWithId(GameIds.ActionGoldenDrill);
            // The golden drill at level 2 gives an aura of 6, traced as 2 + 2 + 2.
            Assert.Equal(2 + 2 + 2, PlayerController.get().getAura(GameIds.ActionGoldenDrill));
            GUtils.executeActionWithId(GameIds.ActionArmorGas);
            Assert.Equal(5, PlayerController.get().getAura(GameIds.ActionArmorGas));
            // Each of the six items given was used once, so the backpack ends up holding no items.
            Assert.Equal(0, PlayerController.get().getCurrentActionCapacity());

            // A refill never goes past the tank.
            world.activeFuel = maxFuel - 1;
            Give(GameIds.ActionFuel);
            GUtils.executeActionWithId(GameIds.ActionFuel);
            // maxFuel - 1 plus the flat 5 would overshoot the tank; the refill is clipped to
            // maxFuel.
            Assert.Equal(maxFuel, world.activeFuel);
        }
    }

    [Fact]
    public void StationTeleportsAndHoldersNeedAnEmptyCellAndTeleportsHaveALimit()
    {
        SaveWorld world = BaseJobsTests.Run();
        using BaseJobsTests.ItemLevels levels = new BaseJobsTests.ItemLevels((GameIds.ActionStationTeleport, 0));
        GameFixture.PlaceDigger(40, 5);
        // Three teleports and one holder are given: enough for two successful builds and one build
        // that the limit refuses.
        short[] actions = Give(GameIds.ActionStationTeleport, GameIds.ActionStationTeleport, GameIds.ActionStationTeleport, GameIds.ActionWoodenHoler);
        Assert.True(GUtils.executeActionWithId(GameIds.ActionStationTeleport));
        // The world grid stores the row with its sign flipped: placing the digger at (40, 5) puts
        // the teleport in world cell (40, -5).
        Assert.Equal(MineralType.MineralTeleport, GameWorldHelper.getWorld(40, -5));
        Assert.True(world.baseBuildings[5].isBuild);
        // Base slot 5 holds the built station teleport and stores the positive field coordinates.
        Assert.Equal((40, 5), ((int)world.baseBuildings[5].baseTeleportX, (int)world.baseBuildings[5].baseTeleportY));

        // The teleport fills the cell, so no holder goes there.
        Assert.False(GUtils.executeActionWithId(GameIds.ActionWoodenHoler));
        CloseMessage("dialog_cant_build_holder_place is not empty");
        Assert.True(GameFixture.RunIsLive());
        // A refused build keeps the item, so the holder count stays at 1.
        Assert.Equal(1, actions[(int)GameIds.ActionWoodenHoler - 200]);

        // Item level 0 allows 2 teleports.
        GameFixture.PlaceDigger(44, 5);
        // A second teleport at a new cell is allowed, since level 0 allows two.
        Assert.True(GUtils.executeActionWithId(GameIds.ActionStationTeleport));
        GameFixture.PlaceDigger(48, 5);
        Assert.False(GUtils.executeActionWithId(GameIds.ActionStationTeleport));
        CloseMessage("dialog_cant_build_need_to_upgrade_teleports");
        Assert.True(GameFixture.RunIsLive());
        // The refused third build keeps its item: 3 given, 2 spent, 1 left.
        Assert.Equal(1, actions[(int)GameIds.ActionStationTeleport - 200]);
        Assert.Equal(2, world.getNumberOfBuildedTeleports());

        // The digger is still at (48, 5), where the refused teleport left the cell empty, so the
        // holder goes in.
        Assert.True(GUtils.executeActionWithId(GameIds.ActionWoodenHoler));
        Assert.Equal(MineralType.MineralWoodHolder, GameWorldHelper.getWorld(48, -5));
    }

    [Fact]
    public void TheTeleportItemGoesByItsLevel()
    {
        SaveWorld world = BaseJobsTests.Run();
        Player player = GameFixture.PlaceDigger(30, 5);
        short[] actions = Give(GameIds.ActionTeleport, GameIds.ActionTeleport, GameIds.ActionTeleport);
        // This is the backpack slot of the teleport item; three were given, so the count falls 3,
        // 2, 1, 0 as the levels are tried.
        const int teleport = (int)GameIds.ActionTeleport - 200;

        // Level 0: a random spot just above the surface.
        using (new BaseJobsTests.ItemLevels((GameIds.ActionTeleport, 0)))
        {
            GUtils.executeActionWithId(GameIds.ActionTeleport);
        }
        // The level 0 jump is random, so only the allowed range is checked: x from 5 to the last
        // column, y from 1 to 3.
        Assert.InRange(player.transform.position.x, 5, world.xSize - 1);
        Assert.InRange(player.transform.position.y, 1, 3);
        Assert.Equal(2, actions[teleport]);

        using (new BaseJobsTests.ItemLevels((GameIds.ActionTeleport, 1)))
        {
            // Level 1: the nearest built base, here the first one.
            GameFixture.PlaceDigger(30, 5);
            GUtils.executeActionWithId(GameIds.ActionTeleport);
            // The digger arrives half a cell right of base 0's world position.
            Assert.Equal(world.baseBuildings[0].getWorldPosition() + new Vector3(0.5f, 0, 0), player.transform.position);
            Assert.Equal(1, actions[teleport]);
        }

        using (new BaseJobsTests.ItemLevels((GameIds.ActionTeleport, 2)))
        {
            // Level 2: the chooser; closing it keeps the item, a chosen base uses it.
            GameFixture.PlaceDigger(30, 5);
            GUtils.executeActionWithId(GameIds.ActionTeleport);
            GameFixture.Top<TeleportGUI>().onClickClose();
            // Closing the chooser without picking a base spends nothing, and the run goes on.
            Assert.Equal(1, actions[teleport]);
            Assert.True(GameFixture.RunIsLive());
            GUtils.executeActionWithId(GameIds.ActionTeleport);
            ((TeleportGUI)TORVORO.getActivePanel()).basesTeleports[0].onClickedButton();
            Assert.Equal(0, actions[teleport]);
            // Picking entry 0 spends the last item and lands the digger on field column 10.
            Assert.Equal(10, player.getPlayerFieldX());
        }
    }

    [Fact]
    public void ADiggerOnTheMoveMayRefillButNotBlast()
    {
        SaveWorld world = BaseJobsTests.Run();
        Player player = GameFixture.PlaceDigger(20, 5);
        short[] actions = Give(GameIds.ActionDynamite, GameIds.ActionFuel);
        // Teleporting puts the digger into motion, and the checks below depend on that moving
        // state.
        InGameController.get().teleportPlayerTo(20, 5);

        Assert.False(GUtils.canPlayerMakeAnAction(player, GameIds.ActionDynamite));
        Assert.True(GUtils.canPlayerMakeAnAction(player, GameIds.ActionFuel));
        Assert.False(GUtils.executeActionWithId(GameIds.ActionDynamite));
        Assert.Equal(1, actions[(int)GameIds.ActionDynamite - 200]);
        // The refused dynamite keeps its item and leaves the cell below untouched.
        Assert.NotEqual(MineralType.MineralExplosion, GameWorldHelper.getWorld(20, -6));
        Assert.True(GUtils.executeActionWithId(GameIds.ActionFuel));
        Assert.Equal(0, actions[(int)GameIds.ActionFuel - 200]);

        // Once it stands again the dynamite blows the column above and below.
        Assert.True(GameFixture.RunUntil(player.checkIfPlayerMayDoAction, 3));
        Assert.True(GUtils.executeActionWithId(GameIds.ActionDynamite));
        Assert.Equal(MineralType.MineralExplosion, GameWorldHelper.getWorld(20, -6));
        // The blast hits the column only: the cell to the side at (21, -5) stays as it was.
        Assert.NotEqual(MineralType.MineralExplosion, GameWorldHelper.getWorld(21, -5));
    }

    [Fact]
    public void TheBackpackDropsAnEmptiedMineralAndKeepsFullSlots()
    {
        SaveWorld world = BaseJobsTests.Run();
        // Slots 3 and 5 each get one mineral, so the grid shows buttons for both.
        world.activeBackpackMinerals[3] = 1;
        world.activeBackpackMinerals[5] = 1;
        GameFixture.GameUI().onClickedBackpack();
        GameBackpackUI backpack = (GameBackpackUI)TORVORO.getActivePanel();
        BackpackGUI minerals = (BackpackGUI)backpack.tabs[0];
        // Emptying slot 3 clears its count and its button, while slot 5 keeps its button.
        GameFixture.Button<BtnBackpackMineral>(minerals.grid, 3).onRemoveItemIn();
        Assert.Equal(0, world.activeBackpackMinerals[3]);
        Assert.Null(GameFixture.Button<BtnBackpackMineral>(minerals.grid, 3));
        Assert.NotNull(GameFixture.Button<BtnBackpackMineral>(minerals.grid, 5));

        // A chosen action leaves the list; with the four slots taken a choice changes nothing.
        world.activeUserChoosedActions = new byte[] { 0, 9, 10, 11 };
        // Tab 1 of the backpack, then its sub-tab 1, is the list for choosing actions. Action 0 is
        // already in the chosen slots, so the list has no button for it.
        BackpackActionsChangeGUI actions = (BackpackActionsChangeGUI)backpack.openTab(1).tabs[1];
        Assert.Null(GameFixture.Button<BtnBackpackActionsChoose>(actions.grid, 0));
        // All four slots are taken, so choosing action 2 leaves the array exactly as it was.
        GameFixture.Button<BtnBackpackActionsChoose>(actions.grid, 2).onClickedButton();
        Assert.Equal(new byte[] { 0, 9, 10, 11 }, world.activeUserChoosedActions);
    }

    [Fact]
    public void MineralPricesFallWithTheAmountFoundDownToATenth()
    {
        SaveWorld world = BaseJobsTests.Run();
        // These mineral stats belong to the shared game state, so the found count for mineral 2 is
        // saved here and restored in finally for later tests.
        long[] stats = GC.game().worldMineralStats0;
        long found = stats[2];
        long cost = GameData.getMineralCostFor(0, 2);
        RepairFuelSellGUI repair = (RepairFuelSellGUI)((GameShopUI)UIController.getUI().openShop()).openTab(0).tabs[0];
        // Each pass sets the found count, empties the money and sells one mineral, so the money
        // afterwards equals that mineral's price at that count.
        try
        {
            // 2.5 % off for each 50 found.
            foreach ((long count, long value) in new[] { (0L, cost), (100L, cost * 95 / 100), (5000L, cost / 10) })
            {
                // 100 found means two steps of 50, so 5 % off (cost * 95 / 100). 5000 found would
                // take 250 % off, but the price stops at a tenth of the cost.
                stats[2] = count;
                GC.game().money = 0;
                world.activeBackpackMinerals[2] = 1;
                repair.onClickedSellAllMinerals();
                Assert.Equal(value, GC.game().money);
            }
        }
        finally
        {
            stats[2] = found;
        }
    }

    [Fact]
    public void ARepairShortOfCoinsOffersDiamondsAndChargesTheHigherTier()
    {
        // The run starts with 90 coins, which is less than the repair below costs.
        SaveWorld world = BaseJobsTests.Run(money: 90);
        RepairFuelSellGUI repair = (RepairFuelSellGUI)((GameShopUI)UIController.getUI().openShop()).openTab(0).tabs[0];

        // 60 life missing costs (60 - 50) * 6 + 60 = 120: more than there is.
        world.activeLife = PlayerController.get().getMaxLife() - 60;
        // Short of coins, the repair opens the dialog instead of repairing.
        repair.onClickedRepair();
        GameFixture.Top<RepairRefuelDialog>();
        // Nothing is charged and no life is restored until the dialog is answered.
        Assert.Equal(90, GC.game().money);
        Assert.Equal(PlayerController.get().getMaxLife() - 60, world.activeLife);
        GC.game().money = 120;
        ((RepairRefuelDialog)TORVORO.getActivePanel()).onClickClose();
        // With exactly 120 coins the repair goes through, takes every coin and fills life to the
        // maximum.
        repair.onClickedRepair();
        Assert.Equal(0, GC.game().money);
        Assert.Equal(PlayerController.get().getMaxLife(), world.activeLife);
    }

    [Fact]
    public void AnItemIsNotSoldBeyondCapacityOrMoneyAndItsLevelLowersThePrice()
    {
        SaveWorld world = BaseJobsTests.Run(money: 1000);
        using BaseJobsTests.ItemLevels levels = new BaseJobsTests.ItemLevels((GameIds.ActionFuel, 0));
        UIController.getUI().openShop();
        BuyActionsGUI buy = (BuyActionsGUI)((GameShopUI)TORVORO.getActivePanel()).openTab(1).tabs[1];
        BtnBuyActionScript fuel = GameFixture.Button<BtnBuyActionScript>(buy.grid, 2);
        long cost = GameData.getActionFor(2).actions_cost_in_game;

        // Setting slot 0 to the maximum capacity fills the backpack, so buying fuel is refused for
        // lack of room.
        world.activeBackpackActions[0] = (short)PlayerController.get().getMaxActionsCapacity();
        fuel.onClickedButton();
        CloseMessage("dialog_no_more_place_for_item");
        Assert.Equal(0, world.activeBackpackActions[2]);
        Assert.Equal(1000, GC.game().money);

        world.activeBackpackActions[0] = 0;
        // One coin short opens the conversion dialog, and no item is added.
        GC.game().money = cost - 1;
        fuel.onClickedButton();
        GameFixture.Top<ConvertDialogUI>();
        Assert.Equal(0, world.activeBackpackActions[2]);

        // Fuel is set to level 2 directly. It then costs 80 % of its base price: with a cost of
        // 100, 80 is paid and 20 stays.
        GC.game().actionLevels[2] = 2;
        GC.game().money = cost;
        fuel.onClickedButton();
        Assert.Equal(cost * 2 / 10, GC.game().money);
        Assert.Equal(1, world.activeBackpackActions[2]);
    }

    [Fact]
    public void TooPoorNothingIsBuiltButTheFirstBaseBuildsAtOnce()
    {
        SaveWorld world = BaseJobsTests.Run();
        // The dialog below still reports missing items, so the test checks the refusal path.
        BaseJobsTests.GiveBuildCost(1);
        long money = GC.game().money;
        BuildData base1 = world.baseBuildings[1];
        GameFixture.PlaceDigger(base1.baseTeleportX, base1.baseTeleportY);
        BaseControllerScript bases = InGameController.getGameWorld().baseContrl;
        GameFixture.GameUI().onClickedBaseBuild();
        BuildBaseGUI dialog = GameFixture.Top<BuildBaseGUI>();
        // The build button is hidden and the label for missing items is shown.
        Assert.False(dialog.btnBuildBase.activeSelf);
        Assert.True(dialog.lNotEnoughtItems.activeSelf);
        dialog.onClickClose();
        Assert.False(base1.isBuild);
        // Closing the dialog spends nothing and leaves base 1 unbuilt.
        Assert.Equal(money, GC.game().money);
        Assert.True(GameFixture.RunIsLive());

        // Leaving the base hides its buttons.
        BaseJobsTests.TouchBase(bases.baseToBuild);
        Player player = InGameController.getPlayer();
        // A trigger exit between the digger's and the base's colliders counts as leaving the base,
        // which hides every shop button.
        UnityHost.ReportTriggerExit(bases.baseToBuild.GetComponent<Collider2D>(), player.GetComponent<Collider2D>());
        Assert.All(GameFixture.GameUI().shopButtonsScript.buttons, b => Assert.False(b.activeSelf));

        // Base 0 asks no confirmation.
        world.baseBuildings[0].isBuild = false;
        // Base 0 is readied for building with no confirmation, so a single tap on build completes
        // it.
        bases.baseToBuild.buildBaseIn(0, false);
        GameFixture.GameUI().onClickedBaseBuild();
        Assert.True(world.baseBuildings[0].isBuild);
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void TheTeleportDialogListsBuiltTeleportsAndIgnoresUnbuiltBases()
    {
        SaveWorld world = BaseJobsTests.Run();
        // One station teleport is built at (40, 5) before the digger moves to (20, 3) to open the
        // dialog.
        GameFixture.PlaceDigger(40, 5);
        Give(GameIds.ActionStationTeleport);
        GUtils.executeActionWithId(GameIds.ActionStationTeleport);
        Player player = GameFixture.PlaceDigger(20, 3);

        GameFixture.GameUI().onClickedTeleport();
        TeleportGUI teleport = (TeleportGUI)TORVORO.getActivePanel();
        // Entry 0 stands for the built teleport and is enabled; entry 2 stands for an unbuilt base
        // and is disabled.
        Assert.True(teleport.basesTeleports[0].GetComponent<UIButton>().enabled);
        Assert.False(teleport.basesTeleports[2].GetComponent<UIButton>().enabled);
        teleport.getObjectAt(0).GetComponent<BtnTeleportScript>().onClickedButton();
        // Tapping the built teleport moves the digger to its cell, reported with the flipped row
        // as (40, -5).
        Assert.Equal((40, -5), (player.getPlayerFieldX(), player.getPlayerFieldY()));
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void TheCompassFindsAGemInRangeAndGoesOffWhenNothingIsThere()
    {
        SaveWorld world = BaseJobsTests.Run();
        // A treasure is placed in cell (16, -2) for the gem compass to find.
        GameWorldHelper.updateWorld(MineralType.Mineral_Special_Treasure_1, 16, -2);
        PlayerNavigationScript compass = BaseJobsTests.Navigate(CompasType.compasFindGems);
        Assert.True(GameFixture.RunUntil(() => compass.childWithArrow.activeSelf, 3));
        Assert.Equal(CompasType.compasFindGems, world.compasType);
        // The distance label shows "2" for this treasure.
        Assert.Equal("2", compass.tvDistance.text);

        // No station teleport is built: the search gives up.
        BaseJobsTests.Navigate(CompasType.compasTeleport);
        // With no station teleport built, the teleport search resets the compass type to none and
        // hides the arrow.
        Assert.True(GameFixture.RunUntil(() => world.compasType == CompasType.compasNone && !compass.childWithArrow.activeSelf, 3));
    }
}
