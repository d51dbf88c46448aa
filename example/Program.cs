using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as Unity would: registers the scenes, loads scene 0 and runs frames at a fixed
/// step until the city shows (or until the seconds given on the command line have passed). With the
/// argument "tools" it opens the world preview scene instead, as Unity's editor does.
/// </summary>
public static class Program
{
    public const float FrameStep = 1f / 30f;

    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "tools")
        {
            return Tools(args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 2f);
        }
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
        UseServerSetting();
        Scenes.Register();
        Prefabs.Register();
        SceneManager.LoadScene(0);
        bool stopAtCity = args.Length == 0;
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end && !UnityHost.QuitRequested)
        {
            UnityHost.RunFrame(FrameStep);
            if (stopAtCity && CityShows())
            {
                Console.WriteLine("The city shows: " + TORVORO.getActivePanel().GetType().Name);
                break;
            }
            Thread.Sleep(5);
        }
        UnityHost.Quit();
        return 0;
    }

    /// <summary>Runs the world preview scene for the seconds given, then tells what its fields draw.</summary>
    public static int Tools(float seconds)
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Tools);
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end && !UnityHost.QuitRequested)
        {
            UnityHost.RunFrame(FrameStep);
            Thread.Sleep(5);
        }
        int ground = 0;
        int special = 0;
        foreach (Transform child in ToolsMap.getMap().worldParentObj.transform)
        {
            ToolField field = child.GetComponent<ToolField>();
            ground += field.groundObj.activeSelf ? 1 : 0;
            special += field.specialObj.activeSelf ? 1 : 0;
        }
        Console.WriteLine("The world preview draws " + ground + " ground fields and " + special + " minerals or specials");
        UnityHost.Quit();
        return 0;
    }

    /// <summary>
    /// The game's data server: GAME_SERVER (e.g. http://127.0.0.1:8080/), with GAME_SERVER_LOGIN and
    /// GAME_SERVER_PASSWORD when it asks for them; with none set the game runs offline.
    /// </summary>
    public static void UseServerSetting()
    {
        TORVOROConst.serverPath = Environment.GetEnvironmentVariable("GAME_SERVER") ?? string.Empty;
        TORVOROConst.serverLogin = Environment.GetEnvironmentVariable("GAME_SERVER_LOGIN") ?? string.Empty;
        TORVOROConst.serverPswd = Environment.GetEnvironmentVariable("GAME_SERVER_PASSWORD") ?? string.Empty;
    }

    /// <summary>The city is loaded and its panel, or on a first open its tutorial, is on top of the UI stack.</summary>
    public static bool CityShows()
    {
        TORVOROGuiPanelInterface top = TORVORO.getActivePanel();
        return SceneManager.GetActiveScene().buildIndex == RSceneIds.CITY && (top is CityGUI || top is TutorialUI);
    }
}
