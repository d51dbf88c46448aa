/*
 * Drives the features outside the dig itself through the same handlers their buttons call, then
 * checks the game state, prefs and save files those handlers change. The features covered are
 * achievements, puzzle-animal rewards, the forge, settings with language and feedback, save export
 * and import, the developer panel, the city tutorial and the tools scene's world preview. Tests
 * that change statics (server path, connection flag, language, export flag, timeScale, data path)
 * keep the old value and restore it in a finally block, because the collection's classes share one
 * game. The last group pins down the rules these features rest on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs around the run: achievements, puzzle animals, the forge and its neighbours, settings,
/// language and feedback, the developer panel, the city tutorial and the editor's world preview.
/// </summary>
[Collection("Game")]
public class AroundJobsTests
{
    /// <summary>
    /// The shared fixture, used for its ServerFolder, where sent feedback is counted, and its
    /// DataPath, which the reset test leaves and then returns to.
    /// </summary>
    private readonly GameFixture game;

    public AroundJobsTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>A live run with the user panel open (GameGUI's user button).</summary>
    private static GameUserUI OpenUserPanel()
    {
        GameFixture.StartRun();
        // A run is started first because the user button lives on GameGUI; the panel the click
        // opened is returned.
        GameGUI.create().onClickedUserPanel();
        return GameFixture.Top<GameUserUI>();
    }

    [Fact]
    public void AnUnlockedAchievementIsClaimedOnceForItsDiamondsAndExperience()
    {
        GameUserUI user = OpenUserPanel();
        // Setting slot 0 to 1 makes the achievement available, which is the state
        // unlockAchievement accepts, as the rule test below shows.
        GC.game().achievementList[0] = 1;
        Assert.True(AchievementsUtils.unlockAchievement(0, (MineralType)0));
        AchievementsGUI panel = (AchievementsGUI)user.openTab(1).getTab(1);
        GC.game().userExp = 0;
        // The expected total is taken before the click, so the comparison holds whatever diamonds
        // the run began with.
        long diamonds = GC.game().diamonds + GameData.getAchievementRewardFor(0, 0);
        BtnAchievementsScript button = GameFixture.Button<BtnAchievementsScript>(panel.grid, 0);
        // The finally puts timeScale back to 1 because popups on the way can pause the game by
        // setting it to 0, as the puzzle popup does, and later tests need it running.
        try
        {
            button.onClickedButton();
            Assert.Equal(diamonds, GC.game().diamonds);
            Assert.True(AchievementsUtils.isAchievementClaimed(0, (MineralType)0));
            // The reward popup hands over to the daily cards; the experience comes once they close.
            GameFixture.Top<GlobalRewardAchieveGUI>().onSaveAndHide();
            // Closing the reward popup brings up the daily cards; clicking the first card fills
            // its label, which the wait below watches.
            DailyRewardButton card = GameFixture.Top<DailyRewardGUI>().btnRewards[0];
            card.onClickedButton();
            Assert.True(GameFixture.RunUntil(() => card.lText.text != "", 1));
            // The card's own experience is recorded first, so the achievement's experience is
            // measured as what arrives after it.
            long cardExp = GC.game().userExp;
            // diamonds is reset to the current total, so the second click can be checked to pay
            // nothing.
            diamonds = GC.game().diamonds;
            Assert.True(GameFixture.RunUntil(() => GC.game().userExp > cardExp, 3));
            Assert.Equal(cardExp + GameData.getAchievementExpFor(0, 0), GC.game().userExp);
            // Clicking the claimed achievement again must leave diamonds unchanged, which is the
            // claimed-once rule.
            button.onClickedButton();
            Assert.Equal(diamonds, GC.game().diamonds);
        }
        finally
        {
            Time.timeScale = 1f;
        }
    }

    [Fact]
    public void AFoundPuzzlePieceUnlocksALockedPartAndPaysItsReward()
    {
        GameFixture.StartRun();
        // Every animal is reset, so the new piece can only land on a locked part and the count
        // below is exact.
        foreach (AnimalPartsData animal in GC.game().animalParts)
        {
            animal.reset();
        }
        // userExp starts at 0, so after the popup it equals expPerFoundPuzzleItem exactly.
        GC.game().userExp = 0;
        long diamonds = GC.game().diamonds;
        bool ended = false;
        PlayerController.get().unlockNewPuzzleItem(() => ended = true);
        // Exactly one part across all animals holds 1 after the call, meaning one piece was
        // unlocked.
        Assert.Equal(1, GC.game().animalParts.Sum(a => a.partsToUnlock.Count(p => p == 1)));
        // The found-piece popup pauses the game; hiding it runs the callback and sets timeScale
        // back to 1.
        Assert.Equal(0f, Time.timeScale);
        GameFixture.Top<FoundPuzzleItemUI>().onClickedHidePopup();
        Assert.True(ended);
        Assert.Equal(1f, Time.timeScale);
        // Both rewards are read with 0 as the default, so a missing key means no reward is
        // expected.
        Assert.Equal(diamonds + TORVORO.data().getInt("diamondsPerFoundPuzzleItem", 0), GC.game().diamonds);
        Assert.Equal(TORVORO.data().getInt("expPerFoundPuzzleItem", 0), GC.game().userExp);
    }

    [Fact]
    public void ACompleteAnimalPaysItsRewardOnce()
    {
        GameUserUI user = OpenUserPanel();
        // Animal 1 is reset, and then each of its NumberOfAnimalParts[1] parts is unlocked, which
        // makes the animal complete.
        GC.game().animalParts[1].reset();
        for (int p = 0; p < GameData.NumberOfAnimalParts[1]; p++)
        {
            GC.game().unlockPuzzleAnimalPart(p, (PuzzleAnimalType)1);
        }
        GC.game().userLevel = 10;
        // userExp is zeroed, so the experience gained afterwards equals reward[2].
        GC.game().userExp = 0;
        long money = GC.game().money, diamonds = GC.game().diamonds;
        PuzzleUI panel = (PuzzleUI)user.openTab(2).getTab(2);
        // Grid button 1 selects animal 1; the selection decides whether the claim button shows.
        GameFixture.Button<BtnSelectAnimal>(panel.grid, 1).onClickedButton();
        Assert.True(panel.btnClaimReward.activeSelf);
        panel.onClickGetReward();
        // The reward popup is closed with onSaveAndHide before the totals are checked.
        GameFixture.Top<GlobalRewardAchieveGUI>().onSaveAndHide();
        // animalPuzzleFoundAll is read as diamonds, money and experience, in that order, as the
        // three asserts use it.
        int[] reward = TORVORO.data().getIArray("animalPuzzleFoundAll");
        Assert.Equal(diamonds + reward[0], GC.game().diamonds);
        Assert.Equal(money + reward[1], GC.game().money);
        Assert.Equal(reward[2], GC.game().userExp);
        // Reopening the tab refreshes the panel; the claim button now stays hidden, so the reward
        // cannot be taken twice.
        user.openTab(2);
        Assert.False(panel.btnClaimReward.activeSelf);
    }

    [Fact]
    public void TheForgeShowsItsEmptyCrafting()
    {
        CityGUI city = GameFixture.EnterPlainCity();
        city.onClickForge();
        ForgeBuildingUI forge = GameFixture.Top<ForgeBuildingUI>();
        // The forge opens on tab 0, which must be an active CraftingUI even with nothing being
        // crafted.
        Assert.True(forge.getTab(0) is CraftingUI && forge.getTab(0).gameObject.activeSelf);
    }

    [Fact]
    public void SettingsSwitchTheLanguageAndAFeedbackTheServerDoesNotTakeKeepsTheDraft()
    {
        // The connection flag and the server path are statics shared by the collection, so both
        // are kept here and put back in the finally.
        bool online = TORVOROConst.isInternetConnection;
        string server = TORVOROConst.serverPath;
        SettingsGUI settings = OpenSettings(true);
        try
        {
            SettingsMainGUI main = (SettingsMainGUI)settings.getTab(0);
            main.onClickedLanguages();
            // Choosing a language that has a column switches the texts at once and keeps Settings
            // as the active panel.
            GameFixture.Top<LanguageDialog>().onChooseLanguage("Polski");
            Assert.Same(settings, TORVORO.getActivePanel());
            // A Polish text for global_warning shows the table switched; the choice is also stored
            // under TORVOROLocalization.prefsKey.
            Assert.Equal("Uwaga", TORVOROLoc.Get("global_warning"));
            Assert.Equal("Polski", PlayerPrefs.GetString(TORVOROLocalization.prefsKey));
            TORVOROLocalization.setLanguage("English");

            // The connection went down after the last check: nothing answers at the server's address.
            TORVOROConst.serverPath = "http://127.0.0.1:" + GameFixture.FreePort() + "/";
            FeedbackGUI feedback = (FeedbackGUI)settings.openTab(1).getTab(1);
            feedback.tvEmail.text = "player@example.com";
            feedback.tvFeedback.text = "More worlds, please";
            feedback.onClickedFeedback();
            // The send finishes later, so the test waits up to a limit of 5 for the failure dialog
            // to become the active panel.
            Assert.True(GameFixture.RunUntil(() => TORVORO.getActivePanel() is TORVORODialogBase, 5));
            Assert.Equal(TORVOROLoc.Get("dialog_send_feedback_failed"), GameFixture.Top<TORVORODialogBase>().lMessage.text);
            GameFixture.Top<TORVORODialogBase>().onClickedOK();
            // Hiding the tab after a failed send keeps the draft: onHide leaves the text under the
            // latest_feedback pref.
            feedback.onHide();
            Assert.Equal("More worlds, please", PlayerPrefs.GetString("latest_feedback"));
        }
        finally
        {
            // These restores run even if an assert failed partway, and the language goes back to
            // English as well.
            TORVOROConst.serverPath = server;
            TORVOROConst.isInternetConnection = online;
            TORVOROLocalization.setLanguage("English");
        }
    }

    /// <summary>Settings from the city; online, the device has just found its connection.</summary>
    internal static SettingsGUI OpenSettings(bool online = false)
    {
        // Settings are reached from the city's button, so the city is entered first.
        CityGUI city = GameFixture.EnterPlainCity();
        if (online)
        {
            PlayerPrefs.SetInt("lastInternetCheck", TORVOROUtils.getTimeInSecondsAsInt());
            TORVOROConst.isInternetConnection = true;
        }
        city.onClickSettings();
        return GameFixture.Top<SettingsGUI>();
    }

    [Fact]
    public void ImportedSavesBringBackTheirProfileForGood()
    {
        SettingsMainGUI main = (SettingsMainGUI)OpenSettings().getTab(0);
        // Exporting sits behind a static flag, which is switched on here and off again in the
        // finally.
        TORVOROConst.enableExportingSaves = true;
        try
        {
            GC.game().money = 1234;
            // The config is saved with 1234 before the export, so the exported copy holds that
            // value.
            GC.get().saveConfig();
            main.onClickedExportImportSaves();
            TORVOROExportImportScript dialog = GameFixture.Top<TORVOROExportImportScript>();
            dialog.onClickedExport();
            // Saving 5 afterwards makes the saved config differ, so only a working import can
            // bring 1234 back.
            GC.game().money = 5;
            GC.get().saveConfig();
            dialog.onClickedImport();
            Assert.Equal(1234, GC.game().money);
            // Seeing 1234 again after entering the city anew shows the import outlasts a scene
            // change.
            GameFixture.EnterPlainCity();
            Assert.Equal(1234, GC.game().money);
        }
        finally
        {
            TORVOROConst.enableExportingSaves = false;
        }
    }

    [Fact]
    public void TheDeveloperPanelEditsTheSavedConfig()
    {
        DeveloperUI dev = (DeveloperUI)OpenSettings().openTab(3).getTab(3);
        // money starts at 1, so the saved 650001 means the add button added 650000.
        GC.game().money = 1;
        int level = GC.game().userLevel;
        // The asserts read the saved config file, not memory, so every button's change must reach
        // the save.
        dev.onClickedAddMoney();
        dev.onClickedResetDiamond();
        dev.onClickedAddLevel();
        dev.onClickedLockDiggers();
        // Slot 5 is set to 3, so the clear can be seen bringing it back to 1.
        GC.game().achievementList[5] = 3;
        dev.onClickedClearAchievement();
        string[] tutorials = { TutorialTypes.CityTutorial, TutorialTypes.GameTutorial, TutorialTypes.BaseTutorial };
        // Current values are read with -1 as the default and written back after the reset, so the
        // shared prefs keep the tutorials' state for later tests.
        int[] shown = Array.ConvertAll(tutorials, t => PlayerPrefs.GetInt(t, -1));
        dev.onClickedResetTutorial();
        // Unity's GetInt without a default gives 0 for a missing key, so reading -1 shows the
        // reset writes -1 rather than deleting the keys.
        Assert.All(tutorials, t => Assert.Equal(-1, PlayerPrefs.GetInt(t)));
        for (int i = 0; i < tutorials.Length; i++)
        {
            PlayerPrefs.SetInt(tutorials[i], shown[i]);
        }
        DiggerGameConfig saved = TORVOROFilesUtils.Load<DiggerGameConfig>("gameConfigSave", "saves/");
        Assert.Equal(650001, saved.money);
        Assert.Equal(0, saved.diamonds);
        // level was read before the add, so the saved level is one higher.
        Assert.Equal(level + 1, saved.userLevel);
        Assert.Equal(1, saved.achievementList[5]);
        // After the lock, the standard digger is unlocked again while the Cobra is locked.
        Assert.True(GC.digger(DiggerTypes.STANDARD).isUnlocked());
        Assert.False(GC.digger(DiggerTypes.COBRA_H5000_QualityRock).isUnlocked());
    }

    [Fact]
    public void TheCityTutorialRunsEachStepsActionOnNextAndMarksItselfDone()
    {
        // -1 marks the city tutorial as not yet shown and 2 as done, as the later asserts check;
        // wasTutorialShowed is cleared as well.
        PlayerPrefs.SetInt(TutorialTypes.CityTutorial, -1);
        GC.game().wasTutorialShowed = false;
        // A fresh zeroed array of four free-reward times, so no earlier time carries over.
        GC.game().freeRewardTimeInSec = new long[4];
        // As on a first open, no run is kept.
        PlayerController.get().clearWorld();
        GC.get().needToOpenInCity = ToOpenInCityIds.OPEN_ADS;
        GameFixture.EnterCity();
        // The saved run is deleted after the city is entered, so nothing is loaded back as a run
        // kept from before.
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        // Called only for its check; the returned panel is not used.
        GameFixture.Top<TutorialUI>();
        // The values are step ids in the order this tutorial shows them, not a count; Next waits
        // until TutorialKey holds each one.
        foreach (int step in new int[] { 2, 3, 4, 452, 5, 6, 8, 9, 11 })
        {
            Next(step);
        }
        // By step 11 the tutorial has unlocked the Cobra and claimed free reward 0.
        Assert.True(GC.digger(DiggerTypes.COBRA_H5000_QualityRock).isUnlocked());
        Assert.Equal(RewardTypes.RewardClaimed, GC.game().getRewardsState(0));
        foreach (int step in new int[] { 12, 13, 14 })
        {
            Next(step);
        }
        long money = GC.game().money;
        Next(16);
        // Step 16 pays money; the congratulations panel then closes by itself within the limit
        // before the tutorial goes on.
        Assert.True(GC.game().money > money);
        Assert.True(GameFixture.RunUntil(() => !CongratsUI.create().gameObject.activeSelf, 2));
        foreach (int step in new int[] { 28, 29, 30, 31 })
        {
            Next(step);
        }
        // The last step starts the run (which hands over to the game tutorial) and ends this one.
        TutorialUI.create().onClickedNext();
        // Finishing stores 2, after which showTutorialFor no longer offers the tutorial and the
        // game scene becomes active.
        Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.CityTutorial));
        Assert.False(TutorialController.get().showTutorialFor(TutorialTypes.CityTutorial));
        Assert.True(GameFixture.RunUntil(() => SceneManager.GetActiveScene().buildIndex == RSceneIds.GAME, 5));
    }

    /// <summary>
    /// Advances one step and fails, naming the step, if TutorialKey does not reach it within a
    /// limit of 4.
    /// </summary>
    private static void Next(int step)
    {
        TutorialUI.create().onClickedNext();
        Assert.True(GameFixture.RunUntil(() => PlayerPrefs.GetInt(TutorialTypes.TutorialKey) == step, 4), "tutorial step " + step + " did not show");
    }

    // ---------------- rules the jobs rest on ----------------

    [Fact]
    public void AnAchievementGoesOnlyFromAvailableToUnlockedToClaimedInItsWorldsSlot()
    {
        // In the dig scene, where the world's sprites are.
        GameFixture.StartRun();
        // This is the live array, so writes here change the game's state directly.
        byte[] slots = GC.game().achievementList;
        slots[5] = 1;
        // WORLD_OFFSET + 5 is mineral 5's slot in world 1; slot 5 is the same mineral in world 0,
        // kept at 1 to show the two slots are apart.
        slots[AchievementsUtils.WORLD_OFFSET + 5] = 1;
        // Mineral 6 in world 0 is set to 0, which unlockAchievement refuses below.
        slots[6] = 0;
        // A later world's slot is checked and found as its mineral.
        AchievementsUtils.checkAchievementsAvability();
        Assert.Equal(1, slots[AchievementsUtils.WORLD_OFFSET + 5]);
        // After mineral 4, the next non-empty achievement in world 1 is mineral 5.
        Assert.Equal((MineralType)5, AchievementsUtils.getNextNonEmptyAchievementFor(1, (MineralType)4));
        // Claiming straight from available fails; the unlock moves the slot from 1 to 2, and only
        // then does a claim succeed, and only once.
        Assert.False(AchievementsUtils.claimAchievement(1, (MineralType)5));
        Assert.True(AchievementsUtils.unlockAchievement(1, (MineralType)5));
        Assert.Equal(2, slots[AchievementsUtils.WORLD_OFFSET + 5]);
        Assert.Equal(1, slots[5]);
        Assert.False(AchievementsUtils.unlockAchievement(1, (MineralType)5));
        Assert.True(AchievementsUtils.claimAchievement(1, (MineralType)5));
        Assert.False(AchievementsUtils.claimAchievement(1, (MineralType)5));
        Assert.False(AchievementsUtils.unlockAchievement(0, (MineralType)6));
        // MineralType.Count lies past the last mineral and is refused too.
        Assert.False(AchievementsUtils.unlockAchievement(0, MineralType.Count));
    }

    [Fact]
    public void ThePuzzleClaimShowsOnlyForACompleteAnimalAndNoPieceComesWhenAllAreFound()
    {
        GameUserUI user = OpenUserPanel();
        AnimalPartsData[] animals = GC.game().animalParts;
        // Animal 2 is reset, so it starts with no pieces and the nothing-found label shows.
        animals[2].reset();
        PuzzleUI panel = (PuzzleUI)user.openTab(2).getTab(2);
        BtnSelectAnimal third = GameFixture.Button<BtnSelectAnimal>(panel.grid, 2);
        third.onClickedButton();
        Assert.True(panel.lNothingFound.gameObject.activeSelf);
        GC.game().unlockPuzzleAnimalPart(0, (PuzzleAnimalType)2);
        // Clicking the button again refreshes the panel after the piece is unlocked; a single
        // piece hides the label but does not bring up the claim button.
        third.onClickedButton();
        Assert.False(panel.lNothingFound.gameObject.activeSelf);
        Assert.False(panel.btnClaimReward.activeSelf);
        foreach (AnimalPartsData animal in animals)
        {
            // With every animal done, unlockNewPuzzleItem opens nothing and does not call back, so
            // the user panel stays on top.
            animal.setAsDone();
        }
        bool ended = false;
        PlayerController.get().unlockNewPuzzleItem(() => ended = true);
        Assert.False(ended);
        Assert.Same(user, TORVORO.getActivePanel());
    }

    [Fact]
    public void FeedbackWithABadEmailOrAShortTextOrOfflineIsRefusedAndNothingIsSent()
    {
        bool online = TORVOROConst.isInternetConnection;
        // Online mode, so the first three refusals come from the draft and not from the
        // connection.
        FeedbackGUI feedback = (FeedbackGUI)OpenSettings(true).openTab(1).getTab(1);
        // Feedback files already in the server folder are counted, so the end check can see that
        // no new file appeared.
        int sent = Directory.GetFiles(game.ServerFolder, "feedback_*").Length;
        try
        {
            Refused(feedback, "player@example", "More worlds, please", "settingsui_wrong_email_format");
            Refused(feedback, "player@example.com", "Nice", "settingsui_add_your_feedback");
            // The field's own placeholder text counts as no feedback.
            Refused(feedback, "player@example.com", TORVOROLoc.Get("settingsui_your_feedback"), "settingsui_add_your_feedback");
            TORVOROConst.isInternetConnection = false;
            Refused(feedback, "player@example.com", "More worlds, please", "dialog_no_internet");
            Assert.Equal(sent, Directory.GetFiles(game.ServerFolder, "feedback_*").Length);
        }
        finally
        {
            TORVOROConst.isInternetConnection = online;
        }
    }

    private static void Refused(FeedbackGUI feedback, string email, string text, string messageKey)
    {
        feedback.tvEmail.text = email;
        feedback.tvFeedback.text = text;
        feedback.onClickedFeedback();
        TORVORODialogBase dialog = GameFixture.Top<TORVORODialogBase>();
        Assert.Equal(TORVOROLoc.Get(messageKey), dialog.lMessage.text);
        dialog.onClickedOK();
    }

    [Fact]
    public void ALanguageWithoutAColumnChangesNothingAndAMissingTextFallsBackToEnglish()
    {
        ((SettingsMainGUI)OpenSettings().getTab(0)).onClickedLanguages();
        LanguageDialog dialog = GameFixture.Top<LanguageDialog>();
        try
        {
            // Japanese has no column, so the dialog stays open and the language stays English.
            dialog.onChooseLanguage("Japanese");
            Assert.Same(dialog, TORVORO.getActivePanel());
            Assert.Equal("English", TORVOROLocalization.language);
            dialog.onChooseLanguage("Polski");
            // With Polski chosen, a key that has a Polish text returns it, and a key without one
            // returns its English text.
            Assert.Equal("Czy na pewno?", Localization.Get("settingsui_are_you_sure"));
            Assert.Equal("Thank you for your feedback!", Localization.Get("dialog_send_feedback_success"));
        }
        finally
        {
            TORVOROLocalization.setLanguage("English");
        }
    }

    [Fact]
    public void DeveloperFullLevelStopsAtTheLastUsefulLevelAndRelockingClearsIt()
    {
        DeveloperUI dev = (DeveloperUI)OpenSettings().openTab(3).getTab(3);
        // Everything is unlocked first, because the full-level check runs on every digger.
        dev.onClickedUnlockedDiggers();
        dev.onClickedFullLevelDiggers();
        // Each index up to getAllDiggersCount must be unlocked and at its max level, with no
        // further upgrade offered.
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            Assert.True(GC.digger(i).isUnlocked());
            Assert.False(GC.digger(i).canWeUpdateDiggerToTheNewLevel());
            Assert.True(GC.digger(i).isMaxDiggerLevel());
        }
        // Relocking clears the levels, also of the default digger it unlocks again.
        Assert.True(GC.digger(DiggerTypes.STANDARD).getCurrentLevel() > 0);
        dev.onClickedLockDiggers();
        Assert.Equal(0, GC.digger(DiggerTypes.STANDARD).getCurrentLevel());
    }

    [Fact]
    public void ResetAllWipesThePrefsAndTheSavesAndQuits()
    {
        DeveloperUI dev = (DeveloperUI)OpenSettings().openTab(3).getTab(3);
        // The old save path and the device folder are kept for the finally, which points both back
        // and deletes the folder.
        string savePath = TORVOROConst.gameSavePath, device = Path.Combine(game.DataPath, "reset-device");
        string config = Path.Combine(device, "saves", "gameConfigSave");
        // The wipe runs on a device folder of its own, so the shared game keeps its prefs and files.
        PlayerPrefs.Save();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", device);
        TORVOROConst.gameSavePath = Application.persistentDataPath + "/";
        try
        {
            // A config is saved into the device folder first, so the reset has a file to remove.
            GC.get().saveConfig();
            PlayerPrefs.SetInt(TutorialTypes.CityTutorial, 2);
            Assert.True(File.Exists(config));
            dev.onClickedReset();
            Assert.False(File.Exists(config));
            Assert.False(PlayerPrefs.HasKey(TutorialTypes.CityTutorial));
            Assert.True(UnityHost.QuitRequested);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", game.DataPath);
            TORVOROConst.gameSavePath = savePath;
            // The config is saved again under the restored path before the device folder is
            // removed.
            GC.get().saveConfig();
            Directory.Delete(device, true);
        }
    }

    [Fact]
    public void SkippingTheCityTutorialMarksItDoneAndReopensTheCity()
    {
        PlayerPrefs.SetInt(TutorialTypes.CityTutorial, -1);
        GC.game().wasTutorialShowed = false;
        GameFixture.EnterPlainCity();
        // The tutorial is pending, so entering the city opens it.
        Assert.True(TutorialController.get().showTutorialFor(TutorialTypes.CityTutorial));
        // Skip is offered once the Cobra is unlocked, at step 5.
        Assert.False(GameFixture.Top<TutorialUI>().btnSkip.activeSelf);
        foreach (int step in new int[] { 2, 3, 4, 452, 5 })
        {
            Next(step);
        }
        Assert.True(GameFixture.Top<TutorialUI>().btnSkip.activeSelf);
        GameFixture.Top<TutorialUI>().onClickedSkip();
        Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.CityTutorial));
        // Skipping stores 2 for the city tutorial and 1 under TutorialKey, frees the camera and
        // leaves the city panel on top.
        Assert.Equal(1, PlayerPrefs.GetInt(TutorialTypes.TutorialKey));
        Assert.True(TutorialController.get().allowMoveCamera);
        GameFixture.Top<CityGUI>();
    }

    [Fact]
    public void TheWorldPreviewDrawsTheFieldsOfItsWorldAroundTheCamera()
    {
        // The editor's scene over the booted game's city, which the next load takes away again.
        GameFixture.EnterCity();
        // The scene is loaded additively, so the city stays under it until the next EnterCity.
        SceneManager.LoadScene(Scenes.Tools, LoadSceneMode.Additive);
        ToolsMap map = ToolsMap.getMap();
        // Each child of worldParentObj is taken as a ToolField.
        ToolField[] fields = map.worldParentObj.transform.Cast<Transform>().Select(child => child.GetComponent<ToolField>()).ToArray();
        // The camera keeps below row -9 (field row -18): the window follows it underground.
        Assert.True(GameFixture.RunUntil(() => fields.All(field => field.fieldY < -8), 2));
        foreach (ToolField field in fields)
        {
            // Field y grows negative downward, so row -fieldY times the world width, plus fieldX,
            // indexes the flat world array: a field at (3, -20) reads worldArray[20 * WORLD_X_SIZE
            // + 3]. Each field must show that mineral and have its back object active.
            Assert.Equal((MineralType)map.activeWorld.worldArray[-field.fieldY * WorldRandomizerUtils.WORLD_X_SIZE + field.fieldX], field.fieldType);
            Assert.True(field.backObj.activeSelf);
        }
        // Entering the city again removes the tools scene for the tests that follow.
        GameFixture.EnterCity();
    }
}
