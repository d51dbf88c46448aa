using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Boots the game once per test run as the example does (its scenes and prefabs, a temporary
/// GAME_DATA_PATH), as one Unity process would keep its static state.
/// </summary>
public class GameFixture
{
    public readonly string DataPath;
    public readonly bool FirstOpen;

    public GameFixture()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "digger-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Scenes.Register();
        Prefabs.Register();
        SceneManager.LoadScene(0);
        FirstOpen = TORVOROConst.isFirstOpen;
        Assert.True(RunUntil(Program.CityShows, 30), "the boot did not reach the city");
    }

    /// <summary>Runs frames at the example's step until the condition holds or the seconds pass.</summary>
    public static bool RunUntil(Func<bool> done, float seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            UnityHost.RunFrame(Program.FrameStep);
            if (done())
            {
                return true;
            }
            Thread.Sleep(2);
        }
        return false;
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            UnityHost.RunFrame(Program.FrameStep);
        }
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
