/*
 * Plays through runs of part 0 on the shared boot, covering these jobs: choosing, saving,
 * continuing and restarting a run; digging and its fuel cost; minerals and treasures; lava, gas,
 * mines, bombs and water; regeneration; and the two ways to respawn. Run gives each test a fresh
 * run with full life and fuel, and Place walls the digger into a prepared cell. Movement comes
 * from pressing the arrows' UIEventTrigger and stepping frames. Fields are written straight into
 * the world grid before each action, and results are read back from PlayerController.world(), the
 * game config and the grid. Tests that change digger levels, unlocks or passed parts put them back
 * in finally blocks.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of a run: choose and start, enter the dig scene, dig, collect, hazards,
/// death and respawn. The arrows are pressed by firing their UIEventTrigger delegates.
/// </summary>
[Collection("Game")]
public class RunJobsTests
{
    /// <summary>
    /// The constructor exists only so xUnit injects the shared GameFixture. Nothing is kept.
    /// </summary>
    public RunJobsTests(GameFixture game)
    {
    }

    /// <summary>A new run of part 0, the digger on the surface at 14,0 with full life and fuel.</summary>
    public static Player Run()
    {
        GameFixture.StartRun();
        // Life and fuel are topped up to their maximums, so the life and fuel differences measured
        // later start from a known value.
        PlayerController.world().activeLife = PlayerController.get().getMaxLife();
        PlayerController.world().activeFuel = PlayerController.get().getMaxFuel();
        return InGameController.getPlayer();
    }

    /// <summary>The digger stands started in the open field x,y (y below 0), walled in by ground.</summary>
    public static Player Place(Player player, int x, int y)
    {
        // Ground on all four sides keeps any earlier hazard or open space from reaching the
        // digger, unless a test writes one next to it afterwards.
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x - 1, y);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x + 1, y);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x, y - 1);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x, y + 1);
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
        // The world is repositioned by row, so y -3 is passed as row 3.
        GameSC.get().forceRepositionWorldForPlayerToField(x, -y);
        player.startPlayerWithParticle(PlayerParticleTypes.Teleport);
        return player;
    }

    /// <summary>Runs frames until the digger's life changes; gives the change.</summary>
    public static float LifeChange(float seconds = 3)
    {
        // The change is new life minus old. If nothing changes within the time, it is 0, and a
        // lava hit of 13 gives -13.
        float life = PlayerController.world().activeLife;
        GameFixture.RunUntil(() => PlayerController.world().activeLife != life, seconds);
        return PlayerController.world().activeLife - life;
    }

    /// <summary>Runs frames until the digger's death has opened the respawn panel.</summary>
    public static RespawnGUI Respawn()
    {
        Assert.True(GameFixture.RunUntil(() => TORVORO.getActivePanel() is RespawnGUI, 5));
        return (RespawnGUI)TORVORO.getActivePanel();
    }

    public static void Press(ArrowMoveController arrow, bool pressed)
    {
        // The press reaches the arrow through its UIEventTrigger, as a touch would.
        arrow.GetComponent<UIEventTrigger>().OnPress(pressed);
    }

    /// <summary>Holds the down arrow until the digger stands a row deeper (or the seconds pass).</summary>
    public static bool DigDown(Player player, float seconds = 3)
    {
        int from = player.getPlayerFieldY();
        Press(DiggerInputManager.input().bottomArrow, true);
        // A whole-number y means the digger has finished sliding into the lower field, not just
        // crossed into it.
        bool moved = GameFixture.RunUntil(() => player.getPlayerFieldY() < from && player.transform.position.y % 1 == 0, seconds);
        // The arrow is released even when the wait ran out, so a failed dig does not keep digging
        // in later frames.
        Press(DiggerInputManager.input().bottomArrow, false);
        return moved;
    }

    [Fact]
    public void LetsPlayOverASaveAsksThenStartsTheChosenPartAndDigger()
    {
        // Run leaves a saved run of part 0, which makes Let's Play ask before replacing it.
        Run();
        bool cobra = GC.digger(DiggerTypes.COBRA_H5000_QualityRock).isUnlocked();
        byte passed = GC.game().passedLevels[0];
        try
        {
            // Passing part 0 unlocks part 1. The locked-part test shows part 1 locked while part 0
            // is not passed.
            GC.game().setLevelAsPassed(0);
            GC.digger(DiggerTypes.COBRA_H5000_QualityRock).unlock();
            GameFixture.EnterCity();
            ChoosePlayerAndMapGUI choose = CitySC.get().openChooseMap();
            choose.onClickedChangePlayer();
            GameFixture.Button<BtnOurDiggerScript>(TORVORO.getActivePanel(), DiggerTypes.COBRA_H5000_QualityRock).onClickedDigger();
            GameFixture.Button<BtnPartWorldScript>(choose, 1).onClickedButton();
            choose.onClickedLetsPlay();
            // Until the dialog is confirmed, the saved run is still part 0, so nothing new has
            // started yet.
            Assert.Equal(0, PlayerController.world().worldPart);
            ((TORVORODialogBase)TORVORO.getActivePanel()).onClickedOK();
            Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 20));
            SaveWorld world = PlayerController.world();
            Assert.Equal(new[] { 1, DiggerTypes.COBRA_H5000_QualityRock }, new int[] { world.worldPart, world.diggerSettingsId });
            // The new run builds a full world array of WORLD_X_SIZE times WORLD_Y_SIZE fields.
            Assert.Equal(WorldRandomizerUtils.WORLD_X_SIZE * WorldRandomizerUtils.WORLD_Y_SIZE, world.worldArray.Length);
            // GC.digger(-1) is read here to report the digger the run started with, the cobra.
            Assert.Equal(DiggerTypes.COBRA_H5000_QualityRock, GC.digger(-1).diggerID);
        }
        finally
        {
            GC.game().passedLevels[0] = passed;
            if (!cobra)
            {
                GC.digger(DiggerTypes.COBRA_H5000_QualityRock).lockDigger();
            }
            // Back to a saved run of part 0 with the standard digger, as other tests expect.
            PlayerController.get().newGame(World.ice, 0, MapWorldType.Normal, DiggerTypes.STANDARD);
            GameFixture.EnterCity();
        }
    }

    [Fact]
    public void ContinueResumesTheSavedRunAtItsPosition()
    {
        Place(Run(), 14, -3);
        GameFixture.EnterCity();
        // Read back as a later start would, once the save the scene change began is written.
        Assert.True(GameFixture.RunUntil(() => { PlayerController.get().load(); return PlayerController.world().diggerPosY == -3; }, 5));
        CitySC.get().openChooseMap().onClickedContinue();
        // Being live is not enough. The digger must also have started before its field is read.
        Assert.True(GameFixture.RunUntil(() => GameFixture.RunIsLive() && InGameController.getPlayer().isPlayerStarted(), 20));
        Player player = InGameController.getPlayer();
        Assert.Equal(new[] { 14, -3 }, new[] { player.getPlayerFieldX(), player.getPlayerFieldY() });
        // The digger's field stays empty after continuing, as Place left it.
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(14, -3));
    }

    [Fact]
    public void RestartDeletesTheSaveOnlyWhenConfirmed()
    {
        Run();
        GameFixture.EnterCity();
        ChoosePlayerAndMapGUI choose = CitySC.get().openChooseMap();
        choose.onClickedRestartGame();
        ((TORVORODialogBase)TORVORO.getActivePanel()).onClickedNO();
        Assert.True(TORVOROFilesUtils.ExistSave("gameSave", "saves/"));
        Assert.NotNull(PlayerController.world());
        choose.onClickedRestartGame();
        ((TORVORODialogBase)TORVORO.getActivePanel()).onClickedOK();
        Assert.False(TORVOROFilesUtils.ExistSave("gameSave", "saves/"));
        // OK deletes the save file and clears the loaded run. The panel then offers Play instead
        // of Continue.
        Assert.Null(PlayerController.world());
        Assert.True(choose.btnPlay.activeSelf);
        Assert.False(choose.btnContinue.activeSelf);
    }

    [Fact]
    public void ALockedPartCannotBeChosen()
    {
        Run();
        GameFixture.EnterCity();
        byte passed = GC.game().passedLevels[0];
        try
        {
            // With part 0 not passed, selecting part 1 leaves the selection at 0 and shows the
            // part's lock.
            GC.game().passedLevels[0] = 0;
            ChoosePlayerAndMapGUI choose = CitySC.get().openChooseMap();
            GameFixture.Button<BtnPartWorldScript>(choose, 1).onClickedButton();
            Assert.Equal(0, choose.getSelectedWorldPart());
            Assert.True(GameFixture.Button<BtnPartWorldScript>(choose, 1).objLocked.activeSelf);
        }
        finally
        {
            GC.game().passedLevels[0] = passed;
        }
    }

    [Fact]
    public void TheDigSceneBringsTheRunUpWithTheGameUIAndTimeRunning()
    {
        Player player = Run();
        Assert.Same(PhoneSC.get(), UIController.getUI());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.isPlayerStarted());
        // The world follows the digger's transform.
        Assert.Same(player.transform, GameWorld.get().movableObject);
        Field below = GameWorld.get().getFieldAt(14, -1);
        // The field object below the digger shows the same type as the world grid.
        Assert.Equal(GameWorldHelper.getWorld(14, -1), below.fieldType);
    }

    [Fact]
    public void HoldingDownDigsTheFieldUnderTheDigger()
    {
        Player player = Run();
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 14, -1);
        float fuel = PlayerController.world().activeFuel;
        // The cost of drilling one field is the maximum fuel divided by the digger's per-field
        // consumption figure.
        float drill = PlayerController.get().getMaxFuel() / PlayerController.getDrillFieldConsumptionFor(GC.digger(-1));
        Press(DiggerInputManager.input().bottomArrow, true);
        GameFixture.RunFrames(2);
        // Two frames of holding down are enough to mark the field below as being dug.
        Assert.Equal(MineralType.MineralDigging, GameWorldHelper.getWorld(14, -1));
        float digTime = PlayerController.get().getCountedDigTime(-1, false);
        // Stepping to three frames short of the dig time must still find the field being dug, so
        // the dig does not finish early.
        GameFixture.RunFrames((int)(digTime / Program.FrameStep) - 3);
        Assert.Equal(MineralType.MineralDigging, GameWorldHelper.getWorld(14, -1));
        Assert.True(DigDown(player));
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(14, -1));
        Assert.Equal(-1, player.getPlayerFieldY());
        // Goal values are indexed by goal id minus 100. Dig depth 1 matches the one row dug.
        Assert.Equal(1, PlayerController.world().getGoalValueFor((int)GameIds.Goal_Dig_Deep - 100));
        // Fuel must fall by the drill cost plus at most 0.1, which leaves room for what the frames
        // of movement used.
        Assert.InRange(fuel - PlayerController.world().activeFuel, drill, drill + 0.1f);
    }

    [Fact]
    public void AnImmortalFieldIsNotDug()
    {
        Player player = Run();
        GameWorldHelper.updateWorld(MineralType.MineralImmortal, 14, -1);
        float fuel = PlayerController.world().activeFuel;
        Press(DiggerInputManager.input().bottomArrow, true);
        // Holding down for 90 frames against an immortal field must not move the digger or change
        // the field.
        GameFixture.RunFrames(90);
        Press(DiggerInputManager.input().bottomArrow, false);
        Assert.Equal(MineralType.MineralImmortal, GameWorldHelper.getWorld(14, -1));
        Assert.Equal(0, player.getPlayerFieldY());
        // Less than half a field's drill cost was used, so no dig was charged against this field.
        Assert.True(fuel - PlayerController.world().activeFuel < 0.5f * PlayerController.get().getMaxFuel() / PlayerController.getDrillFieldConsumptionFor(GC.digger(-1)));
    }

    [Fact]
    public void ADugMineralGoesIntoTheBackpackUntilItIsFull()
    {
        Player player = Run();
        SaveWorld world = PlayerController.world();
        long found = GC.game().foundMinerals;
        long stats = GC.getStatsFor((MineralType)3, 0);
        long goal = world.getGoalValueFor((int)GameIds.Goal_Find_Minerals - 100);
        GameWorldHelper.updateWorld((MineralType)3, 14, -1);
        Assert.True(DigDown(player));
        Assert.Equal(1, world.activeBackpackMinerals[3]);
        Assert.Equal(found + 1, GC.game().foundMinerals);
        Assert.Equal(stats + 1, GC.getStatsFor((MineralType)3, 0));
        Assert.Equal(goal + 1, world.getGoalValueFor((int)GameIds.Goal_Find_Minerals - 100));

        // Slot 5 is filled to one below capacity. With the 1 already in slot 3 the backpack is at
        // capacity, so the second mineral dug below is not taken.
        world.activeBackpackMinerals[5] = (short)(PlayerController.get().getMaxMineralCapacity() - 1);
        GameWorldHelper.updateWorld((MineralType)3, 14, -2);
        Assert.True(DigDown(player));
        Assert.Equal(1, world.activeBackpackMinerals[3]);
        // Neither the backpack nor the found count grows when the backpack is full.
        Assert.Equal(found + 1, GC.game().foundMinerals);
    }

    [Fact]
    public void TreasuresPayCoinsAndSpecialsGiveADiamondAPillAndWood()
    {
        Player player = Run();
        // Money starts at 0 so that afterwards it equals the coins the treasure paid.
        GC.game().money = 0;
        long diamonds = GC.game().diamonds, pills = GC.game().pills, wood = GC.game().wood;
        MineralType[] below = { MineralType.TreasureBullDog, MineralType.Mineral_Special_Treasure_1, MineralType.Mineral_Special_Treasure_2, MineralType.Mineral_Special_Treasure_3 };
        for (int i = 0; i < below.Length; i++)
        {
            // Each item is placed one row deeper than the last, so each DigDown digs the next one
            // from where the digger stands.
            GameWorldHelper.updateWorld(below[i], 14, -1 - i);
            Assert.True(DigDown(player));
        }
        // The treasure pays its table cost in coins, and the Gold goal copies the money held.
        Assert.Equal(GameData.getMineralCostFor(0, 31), GC.game().money);
        Assert.Equal(GC.game().money, PlayerController.world().getGoalValueFor((int)GameIds.Goal_Gold - 100));
        Assert.Equal(diamonds + 1, GC.game().diamonds);
        Assert.Equal(pills + 1, GC.game().pills);
        Assert.Equal(wood + 1, GC.game().wood);
        // None of the four took backpack space, so the capacity used is still 0.
        Assert.Equal(0, PlayerController.get().getCurrentMineralCapacity());
    }

    [Fact]
    public void LavaAndGasNextToTheDiggerHurtItAsItsArmourAllows()
    {
        Place(Run(), 14, -3);
        try
        {
            GC.digger(-1).levelArray[(int)GameIds.Ico_Armor_Lawa] = 2;
            GameWorldHelper.updateWorld(MineralType.MineralLawa_0, 13, -3);
            // Digger 4 blocks 10 % of lava at armour level 2: 15 hurts 13.5, counted as 13.
            Assert.Equal(-13, LifeChange());
            GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 13, -3);
            GameWorldHelper.updateWorld(MineralType.MineralGas_0, 14, -4);
            // The lava was replaced by ground first, so this change of -10 comes only from the gas
            // below.
            Assert.Equal(-10, LifeChange());
        }
        finally
        {
            GC.digger(-1).levelArray[(int)GameIds.Ico_Armor_Lawa] = 0;
        }
    }

    [Fact]
    public void AMineNearbyBlowsUpAndTheBlastHurtsThenClears()
    {
        Place(Run(), 14, -3);
        GameWorldHelper.updateWorld(MineralType.MineralMine_0, 15, -3);
        // The mine takes time to go off, so up to 8 seconds are allowed for the 30 damage.
        Assert.Equal(-30, LifeChange(8));
        // The blast fills the mine's field and its four neighbours, including the digger's own
        // field.
        int[][] plus = { new[] { 15, -3 }, new[] { 14, -3 }, new[] { 16, -3 }, new[] { 15, -2 }, new[] { 15, -4 } };
        foreach (int[] c in plus)
        {
            Assert.Equal(MineralType.MineralExplosion, GameWorldHelper.getWorld(c[0], c[1]));
        }
        Assert.True(GameFixture.RunUntil(() => Array.TrueForAll(plus, c => GameWorldHelper.getWorld(c[0], c[1]) == MineralType.MineralEmpty), 3));
    }

    [Fact]
    public void ABombSparesItsDiggerWhichWaitsForTheBlastBelowToClear()
    {
        Player player = Place(Run(), 20, -5);
        // Backpack action slots are indexed by action id minus 200. One bomb is put in.
        PlayerController.world().activeBackpackActions[(int)GameIds.ActionBomb - 200] = 1;
        float life = PlayerController.world().activeLife;
        using (new BaseJobsTests.ItemLevels((GameIds.ActionBomb, 0)))
        {
            Assert.True(GUtils.executeActionWithId(GameIds.ActionBomb));
        }
        // The digger drops into the field below once it is cleared, which shows the wait for the
        // blast below to clear.
        Assert.True(GameFixture.RunUntil(() => player.getPlayerFieldY() == -6, 5));
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(20, -6));
        GameFixture.RunFrames(30);
        // After 30 more frames the life is unchanged, so the digger's own bomb did not hurt it.
        Assert.Equal(life, PlayerController.world().activeLife);
    }

    [Fact]
    public void InTheDigSceneASaveWithinTwoSecondsOfTheLastWritesNothing()
    {
        Run();
        // The save file is deleted before each save, so a file showing up can only come from the
        // save just asked for.
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        PlayerController.get().save(false);
        long first = TORVOROUtils.getTimeInSeconds();
        Assert.True(GameFixture.RunUntil(() => GameFixture.SavedRun() != null, 3));
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        // The clock counts whole seconds, and waiting for first+1 puts the second save between one
        // and two seconds after the first.
        Assert.True(GameFixture.RunUntil(() => TORVOROUtils.getTimeInSeconds() >= first + 1, 3));
        PlayerController.get().save(false);
        // This save must write nothing within 0.3 seconds.
        Assert.False(GameFixture.RunUntil(() => GameFixture.SavedRun() != null, 0.3f));
        // From first+3 the gap is at least two seconds, so this save is written again.
        Assert.True(GameFixture.RunUntil(() => TORVOROUtils.getTimeInSeconds() >= first + 3, 3));
        PlayerController.get().save(false);
        Assert.True(GameFixture.RunUntil(() => GameFixture.SavedRun() != null, 3));
    }

    [Fact]
    public void DiggingNextToWaterLetsItSpreadAndItHurts()
    {
        Player player = Place(Run(), 14, -3);
        // Water sits diagonally below-left of the digger. Digging the field below opens a path for
        // it to flow into 14,-4 and on into the empty 14,-5.
        GameWorldHelper.updateWorld(MineralType.MineralWater_0, 13, -4);
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 14, -5);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 14, -6);
        GameWorldHelper.updateWorld((MineralType)3, 15, -4);
        Assert.True(DigDown(player));
        Assert.Equal(MineralType.MineralWater_0, GameWorldHelper.getWorld(14, -4));
        Assert.Equal(MineralType.MineralWater_0, GameWorldHelper.getWorld(14, -5));
        // The mineral beside the flooded field is ground after the spread.
        Assert.Equal(MineralType.MineralGroundOnly, GameWorldHelper.getWorld(15, -4));
        // The water now next to the digger hurts it by 5.
        Assert.Equal(-5, LifeChange());
    }

    [Fact]
    public void GameGUIRegeneratesLifeEveryTenSecondsOnlyWithTheUpgrade()
    {
        Place(Run(), 14, -3);
        PlayerController.world().activeLife -= 10;
        // Without the regeneration upgrade, 330 frames bring back none of the 10 life taken.
        GameFixture.RunFrames(330);
        Assert.Equal(PlayerController.get().getMaxLife() - 10, PlayerController.world().activeLife);
        try
        {
            GC.digger(-1).levelArray[(int)GameIds.Ico_Regeneration] = 2;
            // At upgrade level 2 the life rises by 2 within 15 seconds.
            Assert.Equal(2, LifeChange(15));
        }
        finally
        {
            GC.digger(-1).levelArray[(int)GameIds.Ico_Regeneration] = 0;
        }
    }

    [Fact]
    public void OutOfFuelTheDiggerDiesAndPayingDiamondsRespawnsItInPlace()
    {
        Player player = Place(Run(), 14, -3);
        SaveWorld world = PlayerController.world();
        GC.game().money = 1000;
        GC.game().diamonds = 100;
        world.activeBackpackMinerals[3] = 2;
        // Fuel at 0 kills the digger and opens the respawn panel.
        world.activeFuel = 0;
        RespawnGUI respawn = Respawn();
        // The first lost item shows 100, the coins held as they were set just above, and the
        // second shows the 2 minerals.
        Assert.Equal(GUtils.formatMoney(-100), respawn.itemsWithLostCount[0].lValue.text);
        Assert.Equal(GUtils.formatMoney(-2), respawn.itemsWithLostCount[1].lValue.text);
        respawn.onClickedRespawn();
        Assert.True(GameFixture.RunUntil(() => GameFixture.RunIsLive() && player.isPlayerStarted(), 5));
        // A diamond respawn takes diamondRespawnCost from the diamonds, with 30 if the data has no
        // value, so 100 - 30 leaves 70.
        Assert.Equal(100 - TORVORO.data().getInt("diamondRespawnCost", 30), GC.game().diamonds);
        Assert.InRange(world.activeFuel, PlayerController.get().getMaxFuel() - 0.1f, PlayerController.get().getMaxFuel());
        // Paying with diamonds keeps the money, the minerals and the digger's place.
        Assert.Equal(1000, GC.game().money);
        Assert.Equal(2, world.activeBackpackMinerals[3]);
        Assert.Equal(new[] { 14, -3 }, new[] { player.getPlayerFieldX(), player.getPlayerFieldY() });
    }

    [Fact]
    public void AnAdRespawnsInPlaceAndTheTimeoutAtTheFirstBaseWithTheLoss()
    {
        Player player = Place(Run(), 14, -3);
        SaveWorld world = PlayerController.world();
        GC.game().money = 1000;
        GC.game().diamonds = 0;
        world.activeBackpackMinerals[3] = 2;
        world.activeBackpackActions[(int)GameIds.ActionFuel - 200] = 2;
        world.activeLife = 5;
        // Life 5 next to lava kills the digger on its next lava hit.
        GameWorldHelper.updateWorld(MineralType.MineralLawa_0, 13, -3);
        Respawn().onClickedFreeRespawn();
        Assert.True(GameFixture.RunUntil(() => GameFixture.RunIsLive() && player.isPlayerStarted(), 5));
        // The free respawn restores full life and keeps the place and the 2 minerals.
        Assert.Equal(PlayerController.get().getMaxLife(), world.activeLife);
        Assert.Equal(new[] { 14, -3, 2 }, new[] { player.getPlayerFieldX(), player.getPlayerFieldY(), world.activeBackpackMinerals[3] });

        world.activeFuel = 0;
        RespawnGUI respawn = Respawn();
        respawn.onClickedRespawn();
        // With no diamonds, the paid respawn opens GemsGUI. The run must then come back by itself
        // within 20 seconds.
        GameFixture.Top<GemsGUI>();
        Assert.True(GameFixture.RunUntil(() => GameFixture.RunIsLive() && player.isPlayerStarted(), 20));
        // This time the digger restarts at field 10,0, the first base.
        Assert.Equal(new[] { 10, 0 }, new[] { player.getPlayerFieldX(), player.getPlayerFieldY() });
        // The loss takes 100 of the 1000 coins, empties the backpack and clears the two fuel
        // actions, and the fuel comes back full.
        Assert.Equal(900, GC.game().money);
        Assert.Equal(0, PlayerController.get().getCurrentMineralCapacity());
        Assert.Equal(0, PlayerController.get().getActionNumberForId(GameIds.ActionFuel));
        Assert.InRange(world.activeFuel, PlayerController.get().getMaxFuel() - 0.1f, PlayerController.get().getMaxFuel());
    }
}
