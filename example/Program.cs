using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as Unity would: registers the scenes, loads scene 0 and runs frames at a fixed
/// step until the city shows (or until the seconds given on the command line have passed).
/// </summary>
public static class Program
{
    public const float FrameStep = 1f / 30f;

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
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

    /// <summary>The city is loaded and its panel, or on a first open its tutorial, is on top of the UI stack.</summary>
    public static bool CityShows()
    {
        TORVOROGuiPanelInterface top = TORVORO.getActivePanel();
        return SceneManager.GetActiveScene().buildIndex == RSceneIds.CITY && (top is CityGUI || top is TutorialUI);
    }
}
