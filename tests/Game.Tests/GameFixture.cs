using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Boots the game once per test run as the example does (its scenes and prefabs, a temporary
/// GAME_DATA_PATH), as one Unity process would keep its static state. As host it first starts the
/// data server stand-in on a free loopback port and points GAME_SERVER at it, with the saved games of
/// the sign-in stand-in in a temporary GAME_CLOUD_PATH; later starts of the example inherit both.
/// </summary>
public class GameFixture
{
    public readonly string DataPath;
    public readonly string ServerFolder;
    public readonly bool FirstOpen;
    /// <summary>The scene, the city entry action and the top panel as the boot left them.</summary>
    public readonly int BootScene;
    public readonly ToOpenInCityIds BootCityEntry;
    public readonly System.Type BootTopPanel;

    public GameFixture()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "digger-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        ServerFolder = DataPath + "-server";
        int port = FreePort();
        new DataServer(port, ServerFolder);
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port + "/");
        Environment.SetEnvironmentVariable("GAME_CLOUD_PATH", DataPath + "-cloud");
        Program.UseServerSetting();
        Scenes.Register();
        Prefabs.Register();
        SceneManager.LoadScene(0);
        FirstOpen = TORVOROConst.isFirstOpen;
        Assert.True(RunUntil(Program.CityShows, 30), "the boot did not reach the city");
        BootScene = SceneManager.GetActiveScene().buildIndex;
        BootCityEntry = GC.get().needToOpenInCity;
        BootTopPanel = TORVORO.getActivePanel().GetType();
    }

    /// <summary>A loopback port nothing listens on.</summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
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

    /// <summary>Loads the city as the game does and waits until it shows.</summary>
    public static void EnterCity()
    {
        GC.get().onLoadScene(RSceneIds.CITY);
        Assert.True(RunUntil(Program.CityShows, 20), "the city did not show");
    }

    /// <summary>
    /// Starts a new run of the chosen part from the city, as Let's Play does, with today's daily
    /// cards already dealt and the game tutorial done, and waits until the run is live.
    /// </summary>
    public static void StartRun()
    {
        EnterCity();
        TORVORO.conf().updateDailyRewardLastDate();
        PlayerPrefs.SetInt(TutorialTypes.GameTutorial, 2);
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        CitySC.get().openChooseMap().onClickedLetsPlay();
        Assert.True(RunUntil(RunIsLive, 20), "the run did not start");
    }

    public static bool RunIsLive()
    {
        return SceneManager.GetActiveScene().buildIndex == RSceneIds.GAME && Time.timeScale > 0 && TORVORO.getActivePanel() is GameGUI;
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            UnityHost.RunFrame(Program.FrameStep);
        }
    }

    /// <summary>The city with its own panel on top (no rate dialog) and its opening lock free.</summary>
    public static CityGUI EnterPlainCity()
    {
        GC.get().needToOpenInCity = ToOpenInCityIds.DEFAULT;
        TORVORO.conf().updateLastShowRateDialogDate();
        EnterCity();
        Assert.True(RunUntil(() => CitySC.get().isUnlockedOpeningUI, 2));
        return Top<CityGUI>();
    }

    /// <summary>The panel on top of the UI stack, which must be a T.</summary>
    public static T Top<T>() where T : TORVOROGuiPanelInterface
    {
        return Assert.IsType<T>(TORVORO.getActivePanel());
    }

    /// <summary>The first shown list button for an id under the parent, depth first (list templates stay hidden).</summary>
    public static T Button<T>(Component parent, int id) where T : TORVOROButtonBaseScript
    {
        foreach (Transform child in parent.transform)
        {
            foreach (T button in child.GetComponents<T>())
            {
                if (button.gameObject.activeSelf && button.getBtnId() == id)
                {
                    return button;
                }
            }
            T inner = Button<T>(child, id);
            if (inner != null)
            {
                return inner;
            }
        }
        return null;
    }

    /// <summary>Teleports the digger into the field (x, -row), emptied, and waits until it may act.</summary>
    public static Player PlaceDigger(float x, int row)
    {
        if (!GameWorldHelper.isEmptyInWorld((int)x, -row))
        {
            GameWorldHelper.updateWorld(MineralType.MineralEmpty, (int)x, -row);
        }
        Player player = InGameController.getPlayer();
        InGameController.get().teleportPlayerTo(x, row);
        Assert.True(RunUntil(player.checkIfPlayerMayDoAction, 5), "the digger did not restart");
        return player;
    }

    /// <summary>The run's game UI.</summary>
    public static GameGUI GameUI()
    {
        return PhoneSC.get().getGameUI();
    }

    /// <summary>The saved run, read under the lock the game's background save holds.</summary>
    public static SaveWorld SavedRun()
    {
        lock (TORVORO.instance().fileLockThis)
        {
            return TORVOROFilesUtils.Load<SaveWorld>("gameSave", "saves/");
        }
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
