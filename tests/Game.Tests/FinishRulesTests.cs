/*
 * Checks game rules against the single boot that the Game collection shares: the boss cage's reset
 * and bomb reach, the prompts before leaving a boss fight, goal counting, the finish panel, the
 * map's pause menu, daily card payouts and the tutorial gates. Each test drives the game through
 * its own UI handlers, advances frames with GameFixture.RunUntil or RunFrames, and then reads
 * state from the controllers, the world grid and the saved run. Every test in the collection sees
 * the same static state. So a test that changes shared profile values (user level, digger levels,
 * unlocks, time scale) puts them back in a finally block.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static FinishJobsTests;

/// <summary>
/// The rules and branches the jobs of FinishJobsTests rest on: the boss cage, goals, the finish
/// check, the map's pause, the card amounts and the tutorial gates.
/// </summary>
[Collection("Game")]
public class FinishRulesTests
{
    /// <summary>
    /// The constructor exists only so xUnit builds and injects the shared GameFixture before any
    /// test here runs. Nothing is kept from it.
    /// </summary>
    public FinishRulesTests(GameFixture game)
    {
    }

    [Fact]
    public void ALivingBossIsResetWhenTheDiggerLeavesAndFarBombsMissIt()
    {
        BossController boss = EnterTheCage();
        // Inside, the way in next to the restart point stays open.
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(50, -98));
        // This puts the digger straight under the boss's current x, so the bomb lands within its
        // reach.
        GameFixture.PlaceDigger(boss.transform.position.x, 110);
        float life = Bomb();
        // A full boss life is 1 (see the check after the reset), so any hit leaves the value below
        // 1.
        Assert.True(life < 1);
        // The boss patrols 6 fields around x 50; a bomb hurts it within 5 fields.
        GameFixture.PlaceDigger(32, 110);
        // The nearest the boss can come to x 32 is x 44, which is 12 fields away and beyond the
        // 5-field reach. So the life read after this bomb is unchanged.
        Assert.Equal(life, Bomb());

        // Row 97 at x 49 is outside the cage, next to the restart point that the main-menu test
        // reads back. Leaving the cage here must end boss mode.
        GameFixture.PlaceDigger(49, 97);
        Assert.True(GameFixture.RunUntil(() => !BossCageController.isBossMode(), 3));
        // When boss mode ends, the boss's life goes back to full, 1, rather than keeping the
        // damage done above.
        Assert.Equal(1f, boss.getCurrentBossLifeValue());
        // No falling stone under the cage's stone start point may stay active after the reset.
        Assert.DoesNotContain(Children<BossFallingStone>(BossCageController.get().fallingStoneStartPos), s => s.gameObject.activeSelf);
        // The way in, open while the digger was inside, is filled with ground again within 2
        // seconds.
        Assert.True(GameFixture.RunUntil(() => GameWorldHelper.getWorld(50, -98) == MineralType.MineralGroundOnly, 2));
    }

    [Fact]
    public void InTheBossFightTheMapAndTheMainMenuAskBeforeLeaving()
    {
        EnterTheCage();
        // In boss mode the map button opens a confirm dialog instead of switching scene. Answering
        // NO must leave the GAME scene active a few frames later.
        GameFixture.GameUI().onClickedMap();
        GameFixture.Top<TORVORODialogBase>().onClickedNO();
        GameFixture.RunFrames(3);
        Assert.Equal(RSceneIds.GAME, SceneManager.GetActiveScene().buildIndex);

        GameFixture.GameUI().onClickedPause();
        // The main menu also asks first. OK has to reach the city within 20 seconds.
        GameFixture.Top<PauseGUI>().onClickedMainMenu();
        GameFixture.Top<TORVORODialogBase>().onClickedOK();
        Assert.True(GameFixture.RunUntil(Program.CityShows, 20));
        // The run is kept at the boss restart point, outside the cage.
        SaveWorld saved = GameFixture.SavedRun();
        // The run is saved at x 49.5, y -97, not at the digger's place inside the cage.
        Assert.Equal(new Vector2(49.5f, -97f), new Vector2(saved.diggerPosX, saved.diggerPosY));
    }

    [Fact]
    public void APartWithoutTheBossGoalHasNoCage()
    {
        StartPart(0);
        GameFixture.PlaceDigger(50, 105);
        GameFixture.RunFrames(40);
        // Unity's overloaded == also treats a destroyed controller as null, so this passes whether
        // the cage was never built or was removed.
        Assert.True(BossCageController.get() == null);
        Assert.False(BossCageController.isBossMode());
    }

    [Fact]
    public void TheFinishPanelOpensOnceAndResumeGoesOnDigging()
    {
        StartPart(0);
        MeetPartZeroGoals();
        // 160 frames give the finish check time to open the panel once the part-0 goals are met.
        GameFixture.RunFrames(160);
        GameFixture.Top<FinishWorldGUI>().onClickedResumeThisWorld();
        Assert.True(GameFixture.RunIsLive());
        // Another 160 frames after resuming must leave the run live. A second finish panel would
        // take the top of the UI stack and fail RunIsLive.
        GameFixture.RunFrames(160);
        Assert.True(GameFixture.RunIsLive());
    }

    [Fact]
    public void EachGoalKindKeepsItsOwnCount()
    {
        // Part 2 (user level 2): 500 deep, 50 diamonds, 3 treasures, 2 puzzles, digger level 1.
        GC.game().userLevel = 2;
        // This entry of the standard digger's levels is set to 1 before the run starts and is
        // reset to 0 in the finally block.
        GC.digger(DiggerTypes.STANDARD).levelArray[40] = 1;
        try
        {
            StartPart(2);
            PlayerController pc = PlayerController.get();
            // The digger's level is taken as the run starts.
            Assert.Equal(1, Goal(GameIds.Goal_Digger_Level));
            // Depth keeps the deepest row; finds add up; kinds the part lacks are not kept.
            pc.callUpdateDiggingDeepGoal(-300);
            // A shallower row after a deeper one does not lower the value. -300 then -200 keeps
            // 300.
            pc.callUpdateDiggingDeepGoal(-200);
            Assert.Equal(300, Goal(GameIds.Goal_Dig_Deep));
            pc.callUpdatePuzzleFindGoal(1);
            pc.callUpdatePuzzleFindGoal(1);
            Assert.Equal(2, Goal(GameIds.Goal_Find_Puzzle));
            pc.callUpdateMineralsFindGoal(5);
            // Minerals are not a goal of part 2, so the 5 found are dropped and the value stays 0.
            Assert.Equal(0, Goal(GameIds.Goal_Find_Minerals));
            // Diamonds mirror what is held, and count only while held.
            GC.game().diamonds = 60;
            // The diamond goal copies the held count, 60, which is at least the 50 the part asks
            // for.
            pc.callUpdateDiamondGoal();
            Assert.Equal(60, Goal(GameIds.Goal_Diamonds));
            Assert.True(pc.isFinishedGoalFor(1));
            GC.game().diamonds = 40;
            // Lowering the held diamonds to 40 turns the goal back to unfinished without another
            // update call. The finished check reads the held amount, not the stored goal value.
            Assert.False(pc.isFinishedGoalFor(1));
            // Two goals are finished: digger level 1 of 1 and puzzles 2 of 2. Depth 300 is short
            // of 500, diamonds 40 are short of 50, and no treasure was found.
            Assert.Equal(2, pc.alreadyFinishedGoalsNumber());
        }
        finally
        {
            GC.game().userLevel = 0;
            GC.digger(DiggerTypes.STANDARD).levelArray[40] = 0;
        }
    }

    [Fact]
    public void PauseOnTheMapBringsTheMapBackAndMainMenuLoadsTheCity()
    {
        StartPart(0);
        GameFixture.GameUI().onClickedMap();
        // The map opens in scene 3 with MapUI on top. Both must hold before its pause button is
        // used.
        Assert.True(GameFixture.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3 && TORVORO.getActivePanel() is MapUI, 10));
        MapSC.get().getMapUI().onClickedPause();
        GameFixture.Top<PauseGUI>().onClickedContinue();
        // Continue on the pause panel must leave MapUI on top again, not the game.
        GameFixture.Top<MapUI>();
        MapSC.get().getMapUI().onClickedPause();
        GameFixture.Top<PauseGUI>().onClickedMainMenu();
        Assert.True(GameFixture.RunUntil(Program.CityShows, 20));
    }

    [Fact]
    public void FromMapLevelFiveABuiltTeleportStationShowsOnTheMap()
    {
        PlayerDiggerSettings cobra = GC.digger(DiggerTypes.COBRA_H5000_QualityRock);
        bool owned = cobra.isUnlocked();
        byte range = cobra.levelArray[(int)GameIds.Ico_Map_Range];
        cobra.unlock();
        // Map range level 5 is the level this test needs for a built station to show on the map.
        cobra.levelArray[(int)GameIds.Ico_Map_Range] = 5;
        try
        {
            // Today's cards are marked as dealt and the game tutorial as done, so neither panel
            // covers the run start.
            TORVORO.conf().updateDailyRewardLastDate();
            PlayerPrefs.SetInt(TutorialTypes.GameTutorial, 2);
            GameFixture.EnterCity();
            GC.get().startNewGame(World.ice, 0, MapWorldType.Normal, DiggerTypes.COBRA_H5000_QualityRock);
            Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 20));
            GameFixture.PlaceDigger(20, 12);
            // A teleport station is written into the field next to the digger, as if it had just
            // been built.
            GameWorldHelper.updateWorld(MineralType.MineralTeleport, 21, -12);
            GameFixture.GameUI().onClickedMap();
            Assert.True(GameFixture.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3 && TORVORO.getActivePanel() is MapUI, 10));
            // The map scene starts 50 ms after its world.
            GameFixture.RunUntil(() => false, 0.3f);
            // The station's map field is found among the map world's children by its coordinates.
            MapField station = Children<MapField>(MapWorld.getMap().worldParentObj.transform).Find(f => f.fieldX == 21 && f.fieldY == -12);
            Assert.Equal(MineralType.MineralTeleport, station.fieldType);
            Assert.True(station.specialMapField.teleport.activeSelf);
        }
        finally
        {
            cobra.levelArray[(int)GameIds.Ico_Map_Range] = range;
            // The cobra is locked again only if it was not owned before the test, so a digger the
            // profile already had stays unlocked.
            if (!owned)
            {
                cobra.lockDigger();
            }
            // Back to a saved run of part 0 with the standard digger, as other tests expect.
            PlayerController.get().newGame(World.ice, 0, MapWorldType.Normal, DiggerTypes.STANDARD);
            GameFixture.EnterCity();
        }
    }

    [Fact]
    public void ACardPaysCoinsFromTheMoneyTableAndTenTimesTheItemTableInExperience()
    {
        GameFixture.EnterCity();
        DiggerGameConfig config = GC.game();
        // Level and experience start at 0, so after the card flips userExp holds exactly the
        // experience the card paid.
        config.userLevel = 0;
        config.userExp = 0;
        long money = config.money;
        try
        {
            DailyRewardGUI.show3RandomRewards(false, () => { });
            DailyRewardButton[] cards = GameFixture.Top<DailyRewardGUI>().btnRewards;
            // Each card turned over by its flip clip, as a tap plays it.
            cards[0].refreshAs((int)GameIds.Ico_Coins);
            cards[0].GetComponent<Animator>().Play("FlipAnim", -1, 0f);
            cards[1].refreshAs((int)GameIds.Ico_Exp);
            cards[1].GetComponent<Animator>().Play("FlipAnim", -1, 0f);
            // The second card's label fills once its reward has been shown, and that is the point
            // at which both payouts are read.
            Assert.True(GameFixture.RunUntil(() => cards[1].lText.text != "", 1));
            Assert.Contains(config.money - money, new long[] { 200, 300, 500, 800, 1000 });
            // Experience comes from the item table times ten. An item amount of 3, for example,
            // pays 30 experience.
            Assert.Contains(config.userExp, new long[] { 10, 20, 30, 50 });
            GameFixture.Top<DailyRewardGUI>().onClickClose();
        }
        finally
        {
            // The time scale is set back to 1 whatever the card panel left it at, because
            // RunIsLive in later tests requires it to be above 0.
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void ASkippedTutorialIsDoneAndNoDoneOneShowsAgain()
    {
        // Skipping marks the game tutorial as 2 and sets the shared tutorial key to 1, and the run
        // must then come up live.
        StartGameTutorial().onClickedSkip();
        Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.GameTutorial));
        Assert.Equal(1, PlayerPrefs.GetInt(TutorialTypes.TutorialKey));
        Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 2));
        Assert.False(TutorialController.get().showTutorialFor(TutorialTypes.GameTutorial));
        // Once the base tutorial is through, no tutorial shows.
        PlayerPrefs.SetInt(TutorialTypes.BaseTutorial, 0);
        // With wasTutorialShowed true, the base tutorial stays hidden even though its own
        // preference was reset to 0.
        GC.game().wasTutorialShowed = true;
        try
        {
            Assert.False(TutorialController.get().showTutorialFor(TutorialTypes.BaseTutorial));
        }
        finally
        {
            GC.game().wasTutorialShowed = false;
        }
    }
}
