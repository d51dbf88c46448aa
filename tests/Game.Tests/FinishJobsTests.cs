using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs around a run: boss, goals and finish, pause, map, daily cards, game
/// and base tutorials; each starts from its entry on the booted game.
/// </summary>
[Collection("Game")]
public class FinishJobsTests
{
    public FinishJobsTests(GameFixture game)
    {
    }

    /// <summary>
    /// Let's Play on the part, chosen on its button in the part list as the player would (the part
    /// before it passed); the daily cards and the tutorials stay as the config has them.
    /// </summary>
    public static void LetsPlay(int part)
    {
        GameFixture.EnterCity();
        GC.game().setLevelAsPassed(part - 1);
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        ChoosePlayerAndMapGUI choose = CitySC.get().openChooseMap();
        GameFixture.Button<BtnPartWorldScript>(choose.grid, part).onClickedButton();
        choose.onClickedLetsPlay();
    }

    /// <summary>A live new run of the part, with today's daily cards already dealt.</summary>
    public static void StartPart(int part)
    {
        TORVORO.conf().updateDailyRewardLastDate();
        PlayerPrefs.SetInt(TutorialTypes.GameTutorial, 2);
        LetsPlay(part);
        Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 20), "the run did not start");
        Assert.Equal(part, PlayerController.world().worldPart);
    }

    /// <summary>The T of each child of the parent.</summary>
    public static System.Collections.Generic.List<T> Children<T>(Transform parent) where T : Component
    {
        System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
        foreach (Transform child in parent)
        {
            list.Add(child.GetComponent<T>());
        }
        return list;
    }

    /// <summary>The goal value the run holds for a goal kind.</summary>
    public static long Goal(GameIds kind)
    {
        return PlayerController.world().getGoalValueFor(kind - GameIds.Goal_Dig_Deep);
    }

    /// <summary>Part 0's goals met through their calls: 150 deep, 20 minerals, 2000 coins, bases 1 and 2 built.</summary>
    public static void MeetPartZeroGoals()
    {
        PlayerController pc = PlayerController.get();
        pc.callUpdateDiggingDeepGoal(-150);
        pc.callUpdateMineralsFindGoal(20);
        GC.game().money = 2000;
        pc.callUpdateMoneyGoal();
        Assert.False(pc.canFinishWorld());
        PlayerController.world().baseBuildings[1].isBuild = true;
        pc.callUpdateBuildBasesGoal();
        PlayerController.world().baseBuildings[2].isBuild = true;
        pc.callUpdateBuildBasesGoal();
        Assert.Equal(2, Goal(GameIds.Goal_Build_Bases));
        Assert.Equal(4, pc.alreadyFinishedGoalsNumber());
    }

    /// <summary>A boss-part run with the digger in the arena and the fight on.</summary>
    public static BossController EnterTheCage()
    {
        StartPart(1);
        // Enough life for the stones and the boss's blows of the fight.
        PlayerController.world().activeLife = 10000;
        GameFixture.PlaceDigger(50, 105);
        Assert.True(GameFixture.RunUntil(BossCageController.isBossMode, 3));
        return BossCageController.getBossController();
    }

    /// <summary>Bombs the boss from where the digger stands; the boss's life afterwards.</summary>
    public static float Bomb()
    {
        PlayerController.get().addActionNumberForId(GameIds.ActionBomb);
        Assert.True(GUtils.executeActionWithId(GameIds.ActionBomb));
        return BossCageController.getBossController().getCurrentBossLifeValue();
    }

    [Fact]
    public void BelowTheCageTheBossFightsAndItsDeathSetsTheGoal()
    {
        BossController boss = EnterTheCage();
        // The boss jumps and the first stone drops over the digger.
        float x = InGameController.getPlayer().transform.position.x;
        Assert.True(GameFixture.RunUntil(() => Children<BossFallingStone>(BossCageController.get().fallingStoneStartPos).Exists(s => s.gameObject.activeSelf && s.transform.position.x == x), 5));

        GameFixture.PlaceDigger(boss.transform.position.x, 110);
        int hit = GameData.getInt(GameData.getActionFor(1).actions_boss_hit, PlayerController.get().getActionLevelFor((GameIds)1));
        int bombs = 1;
        while (Bomb() > 0 && bombs < 50)
        {
            bombs++;
        }
        Assert.Equal((int)Math.Ceiling(150.0 / hit), bombs);
        Assert.False(boss.gameObject.activeSelf);
        Assert.True(PlayerController.world().getBossData().wasBossKilled);
        Assert.Equal(1, Goal(GameIds.Goal_Beat_Boss));

        // Leaving the cage seals the way in for good.
        GameFixture.PlaceDigger(49, 97);
        Assert.True(GameFixture.RunUntil(() => GameWorldHelper.getWorld(50, -98) == MineralType.MineralImmortal_Base, 3));
        Assert.Equal(0f, boss.getCurrentBossLifeValue());
    }

    [Fact]
    public void MeetingEveryGoalPassesThePartAndOpensTheNext()
    {
        GC.game().passedLevels = new byte[GC.game().passedLevels.Length];
        StartPart(0);
        MeetPartZeroGoals();
        // The game UI checks every 5 s.
        GameFixture.RunFrames(160);
        FinishWorldGUI finish = GameFixture.Top<FinishWorldGUI>();
        Assert.True(GC.game().isLevelPassed(0));
        finish.onClickedGoToNewWorld();
        Assert.True(GameFixture.RunUntil(() => TORVORO.getActivePanel() is ChoosePlayerAndMapGUI, 20));
        ChoosePlayerAndMapGUI choose = GameFixture.Top<ChoosePlayerAndMapGUI>();
        Assert.Equal(1, choose.getSelectedWorldPart());
        Assert.True(choose.btnPlay.activeSelf);
        Assert.True(GameFixture.Button<BtnPartWorldScript>(choose.grid, 1).objUnlocked.activeSelf);
    }

    [Fact]
    public void PauseSavesTheRunContinueResumesAndMainMenuLoadsTheCity()
    {
        StartPart(0);
        GameFixture.PlaceDigger(20, 3);
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        GameFixture.GameUI().onClickedPause();
        PauseGUI pause = GameFixture.Top<PauseGUI>();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameFixture.RunUntil(() => TORVOROFilesUtils.ExistSave("gameSave", "saves/"), 5));
        Assert.Equal(-3f, GameFixture.SavedRun().diggerPosY);

        pause.onClickedContinue();
        Assert.True(GameFixture.RunIsLive());
        GameFixture.GameUI().onClickedPause();
        GameFixture.Top<PauseGUI>().onClickedMainMenu();
        Assert.True(GameFixture.RunUntil(Program.CityShows, 20));
    }

    [Fact]
    public void TheMapShowsTheDiggersSurroundingsWithinItsRangeAndClosesBackToTheRun()
    {
        StartPart(0);
        GameFixture.PlaceDigger(20, 12);
        GameFixture.GameUI().onClickedMap();
        Assert.True(GameFixture.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3 && TORVORO.getActivePanel() is MapUI, 10));
        // The map scene starts 50 ms after its world.
        GameFixture.RunUntil(() => false, 0.3f);
        Vector3 digger = MapSC.get().getMapUI().getPlayerStartPos();
        Assert.Equal(new Vector3(10.25f, -6f, 1f), digger);
        // Digger 4's map range at level 0.
        float range = MapSC.get().MAP_MAX_DISTANCE;
        Assert.Equal(8f, range);

        // A long drag to the left stops at the range; the fields follow the camera.
        Transform camera = MapWorld.getMap().movableObject;
        Drag(new Vector2(3000, 0), Vector2.zero);
        GameFixture.RunFrames(30);
        Assert.Equal(range, Vector2.Distance(digger, camera.position), 2);
        int shown = 0, hidden = 0;
        foreach (MapField field in Children<MapField>(MapWorld.getMap().worldParentObj.transform))
        {
            Vector3 at = field.transform.position;
            bool inRange = Vector3.Distance(digger, new Vector3(at.x, at.y, 0)) < range + 1;
            Assert.Equal(inRange, field.backObj.activeSelf);
            MineralType world = GameWorldHelper.getWorld(field.fieldX, field.fieldY);
            if (inRange && (world <= MineralType.TreasureAmphora || world == MineralType.MineralGroundOnly))
            {
                Assert.Equal(world, field.fieldType);
            }
            shown += inRange ? 1 : 0;
            hidden += inRange ? 0 : 1;
        }
        Assert.True(shown > 0 && hidden > 0);

        MapSC.get().getMapUI().onClickedCloseMap();
        Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 20));
        Assert.Equal(-12f, InGameController.getPlayer().transform.position.y);
    }

    /// <summary>One finger from a to b over two frames.</summary>
    public static void Drag(Vector2 a, Vector2 b)
    {
        try
        {
            Input.SetTouches(new Touch { position = a, phase = TouchPhase.Began });
            GameFixture.RunFrames(1);
            Input.SetTouches(new Touch { position = b, phase = TouchPhase.Moved });
            GameFixture.RunFrames(1);
        }
        finally
        {
            Input.SetTouches();
        }
    }

    [Fact]
    public void OnceADayTheRunOpensWithThreeCardsAndTheFlippedOnePays()
    {
        TORVORO.conf().lastDailyRewardDay = -1;
        PlayerPrefs.SetInt(TutorialTypes.GameTutorial, 2);
        LetsPlay(0);
        Assert.True(GameFixture.RunUntil(() => TORVORO.getActivePanel() is DailyRewardGUI, 20));
        // The cards hold the run until one is taken.
        GameFixture.RunFrames(30);
        Assert.False(InGameController.getPlayer().isPlayerStarted());
        DailyRewardButton card = GameFixture.Top<DailyRewardGUI>().btnRewards[1];
        DiggerGameConfig config = GC.game();
        config.userLevel = 0;
        config.userExp = 0;
        long before = config.money + config.diamonds + config.userExp + PlayerController.get().getCurrentActionCapacity();
        card.onClickedButton();
        // The flip clip's event turns the card over.
        Assert.True(GameFixture.RunUntil(() => card.lText.text != "", 1));
        long won = long.Parse(card.lText.text.Substring(1));
        Assert.True(won > 0);
        Assert.Equal(before + won, config.money + config.diamonds + config.userExp + PlayerController.get().getCurrentActionCapacity());

        Assert.True(GameFixture.RunUntil(() => GameFixture.RunIsLive() && InGameController.getPlayer().isPlayerStarted(), 5));
        Assert.False(TORVORO.conf().canShowDailyRewardDialog());
        LetsPlay(0);
        Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 20));
    }

    /// <summary>Let's Play on part 0 with the game tutorial not yet shown, until the tutorial shows.</summary>
    public static TutorialUI StartGameTutorial()
    {
        TORVORO.conf().updateDailyRewardLastDate();
        PlayerPrefs.SetInt(TutorialTypes.GameTutorial, 0);
        GC.game().wasTutorialShowed = false;
        LetsPlay(0);
        Assert.True(GameFixture.RunUntil(() => TORVORO.getActivePanel() is TutorialUI, 20));
        return GameFixture.Top<TutorialUI>();
    }

    [Fact]
    public void TheGameTutorialShowsItsStepsOnNextAndIsDoneAtTheEnd()
    {
        TutorialUI tutorial = StartGameTutorial();
        for (int step = 1; step <= 7; step++)
        {
            Assert.Equal(step, PlayerPrefs.GetInt(TutorialTypes.TutorialKey));
            tutorial.onClickedNext();
            // Step 4 opens the user panel.
            Assert.Equal(step >= 4, GameUserUI.create().isActiveAndEnabled);
        }
        Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.GameTutorial));
        Assert.True(GameFixture.RunUntil(GameFixture.RunIsLive, 2));
    }

    [Fact]
    public void TheBaseTutorialPaysRepairsAndRefillsOnNextAndIsDoneAtTheEnd()
    {
        StartPart(0);
        PlayerPrefs.SetInt(TutorialTypes.BaseTutorial, 0);
        GC.game().wasTutorialShowed = false;
        SaveWorld run = PlayerController.world();
        run.activeLife = 10;
        run.activeFuel = 10;
        GC.game().money = 0;
        try
        {
            GameFixture.GameUI().onClickedBaseShopEnter();
            TutorialUI tutorial = GameFixture.Top<TutorialUI>();
            tutorial.onClickedNext();
            Assert.Equal(300, GC.game().money);
            tutorial.onClickedNext();
            Assert.Equal(PlayerController.get().getMaxLife(), run.activeLife);
            tutorial.onClickedNext();
            Assert.Equal(PlayerController.get().getMaxFuel(), run.activeFuel);
            Assert.Equal(10, GC.game().money);
            for (int step = 4; step <= 6; step++)
            {
                tutorial.onClickedNext();
            }
            Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.BaseTutorial));
            Assert.True(GC.game().wasTutorialShowed);
        }
        finally
        {
            GC.game().wasTutorialShowed = false;
        }
    }
}
