using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Game")]
public class BootTests
{
    private readonly GameFixture game;

    public BootTests(GameFixture game)
    {
        this.game = game;
    }

    [Fact]
    public void FirstOpenReachesTheCityAndWritesTheConfig()
    {
        Assert.True(game.FirstOpen);
        Assert.True(File.Exists(Path.Combine(game.DataPath, "saves", "gameConfigSave")));
    }

    [Fact]
    public void LeavingTheStartSceneOpensTheCityWithItsAdHandled()
    {
        Assert.Equal(RSceneIds.CITY, game.BootScene);
        Assert.Equal(ToOpenInCityIds.DEFAULT, game.BootCityEntry);
        // A first open gives the city tutorial the first claim on the screen.
        Assert.Equal(typeof(TutorialUI), game.BootTopPanel);
    }

    [Fact]
    public void ASceneChangeClearsTheUIStackAndTheTimers()
    {
        bool fired = false;
        TORVOROSyncThread.onPostStart(50, () => fired = true);
        GC.get().onLoadScene(RSceneIds.CITY);
        Assert.Null(TORVORO.getActivePanel());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameFixture.RunUntil(Program.CityShows, 20));
        Assert.False(fired);
    }

    [Fact]
    public void EachSceneChangeLeavesTheScenesTrackPlaying()
    {
        AudioSource music = TORVOROSoundManager.sound().getMusicSource();
        GameFixture.EnterCity();
        Assert.Same(FactorySound.factory().musicTable[0], music.clip);
        GameFixture.StartRun();
        Assert.Same(FactorySound.factory().musicTable[1], music.clip);
        Assert.True(music.isPlaying && music.loop);
    }

    [Fact]
    public void ALaterStartLoadsTheConfigTheFirstOneWrote()
    {
        string data = Path.Combine(game.DataPath, "second-start");
        Assert.Contains("first open: True", RunExample(data));
        Assert.Contains("first open: False", RunExample(data));
    }

    private static string RunExample(string dataPath)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(System.AppContext.BaseDirectory, "Example.dll") + "\"");
        start.RedirectStandardOutput = true;
        start.Environment["GAME_DATA_PATH"] = dataPath;
        using (Process run = Process.Start(start))
        {
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.Contains("The city shows", output);
            return output;
        }
    }
}
