/*
 * Drives the online jobs against the data server and sign-in services that the fixture started,
 * then checks what reached them. It checks the feedback files in the server folder, the online
 * save written on a scene change and loaded back both from the settings and on a fresh data
 * folder, and the leaderboard counters and posted scores.
 */
using System.IO;
using EasyMobile;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs that reach the data server and the sign-in services (their stand-ins, started by the fixture):
/// feedback, the online save and the leaderboards. The new-day data download is in BootTests.
/// </summary>
[Collection("Game")]
public class OnlineJobsTests
{
    /// <summary>
    /// The fixture is kept for its DataPath and ServerFolder, where the server's files and a second
    /// data folder are looked up.
    /// </summary>
    private readonly GameFixture game;

    public OnlineJobsTests(GameFixture game)
    {
        this.game = game;
    }

    [Fact]
    public void TheFeedbackFormSendsTheMessageToTheServer()
    {
        FeedbackGUI feedback = (FeedbackGUI)AroundJobsTests.OpenSettings(true).openTab(1).getTab(1);
        feedback.tvEmail.text = "player@example.com";
        feedback.tvFeedback.text = "The ice world is great";
        feedback.onClickedFeedback();
        Assert.True(GameFixture.RunUntil(() => TORVORO.getActivePanel() is TORVORODialogBase, 5));
        Assert.Equal(TORVOROLoc.Get("dialog_send_feedback_success"), GameFixture.Top<TORVORODialogBase>().lMessage.text);
        GameFixture.Top<TORVORODialogBase>().onClickedOK();
        // The server writes each message to a feedback_* file in its folder. The match is by text
        // because files from earlier runs may also be there.
        Assert.Contains(Directory.GetFiles(game.ServerFolder, "feedback_*"), f => File.ReadAllText(f).Contains("The ice world is great"));
    }

    [Fact]
    public void ASceneChangeWritesTheOnlineSaveWhichTheSettingsAndAFirstOpenLoadBack()
    {
        // saveSync is set to 1 and money to 4242 before the settings open, so the online save that
        // opening writes holds 4242.
        GC.game().saveSync = 1;
        GC.game().money = 4242;
        SettingsMainGUI main = (SettingsMainGUI)AroundJobsTests.OpenSettings(true).getTab(0);
        Assert.True(File.Exists(Path.Combine(GameServices.SavesFolder, TORVOROGameServices.configFileName)));
        // Money is dropped to 1 so that the load visibly brings back 4242.
        GC.game().money = 1;
        main.onClickedOnlineSavesLoad();
        Assert.Equal("Are you sure?", GameFixture.Top<TORVORODialogBase>().lMessage.text);
        GameFixture.Top<TORVORODialogBase>().onClickedOK();
        Assert.Equal(4242, GC.game().money);
        Assert.Equal(TORVOROLoc.Get("settingsui_save_loading_success"), GameFixture.Top<TORVORODialogBase>().lMessage.text);
        GameFixture.Top<TORVORODialogBase>().onClickedOK();

        string data = Path.Combine(game.DataPath, "new-device");
        // A new data folder stands for a fresh device. The example must report the online save as
        // loaded and leave a profile whose money is 4242.
        Assert.Contains("Online save loaded: True", BootTests.RunExample(data, true));
        byte[] profile = File.ReadAllBytes(Path.Combine(data, "saves", "gameConfigSave"));
        Assert.Equal(4242, ((DiggerGameConfig)TORVOROFilesUtils.fromBytes(typeof(DiggerGameConfig), profile)).money);
    }

    [Fact]
    public void TheLeaderboardButtonAndAScorePostReachTheServices()
    {
        // The counter is read first because earlier tests may already have opened the leaderboard
        // UI.
        int shown = GameServices.LeaderboardUIShown;
        GameFixture.EnterPlainCity().onClickLeaders();
        Assert.Equal(shown + 1, GameServices.LeaderboardUIShown);
        PlayerPrefs.SetFloat("getLastLeaderboardsUpdateInMinutes", 0f);
        GC.game().userExp = 777;
        LeaderboardsUtils.update();
        Assert.Contains(777L, GameServices.Scores.Values);
    }
}
