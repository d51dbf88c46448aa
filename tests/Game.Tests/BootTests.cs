/*
 * Checks booting and restarting the game. Some tests read what the fixture recorded during its
 * first boot in the shared data folder. Others change the scene, timers and music inside the
 * running game. The rest launch Example.dll as a separate process through RunExample, each on its
 * own data folder, to check that the config survives between starts, that the daily data download
 * works and that a data file is parsed under a locale that writes decimals with a comma.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using AvoEx;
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
        // The fixture's first boot writes the config to saves/gameConfigSave under its data path.
        Assert.True(game.FirstOpen);
        Assert.True(File.Exists(Path.Combine(game.DataPath, "saves", "gameConfigSave")));
    }

    [Fact]
    public void LeavingTheStartSceneOpensTheCityWithItsAdHandled()
    {
        // Scene, city entry and top panel are the values the fixture recorded when the first boot
        // reached the city.
        Assert.Equal(RSceneIds.CITY, game.BootScene);
        Assert.Equal(ToOpenInCityIds.DEFAULT, game.BootCityEntry);
        // A first open gives the city tutorial the first claim on the screen.
        Assert.Equal(typeof(TutorialUI), game.BootTopPanel);
    }

    [Fact]
    public void ASceneChangeClearsTheUIStackAndTheTimers()
    {
        bool fired = false;
        // A timer is scheduled for 50 so the test can show that the scene change cancels it.
        TORVOROSyncThread.onPostStart(50, () => fired = true);
        // Loading the scene empties the panel stack at once and stops time by setting the time
        // scale to 0.
        GC.get().onLoadScene(RSceneIds.CITY);
        Assert.Null(TORVORO.getActivePanel());
        Assert.Equal(0f, Time.timeScale);
        // The city must show within 20 and the cancelled timer must not have fired in that time.
        Assert.True(GameFixture.RunUntil(Program.CityShows, 20));
        Assert.False(fired);
    }

    [Fact]
    public void EachSceneChangeLeavesTheScenesTrackPlaying()
    {
        // A single music source serves both scenes; only its clip changes: track 0 for the city,
        // track 1 for a run.
        AudioSource music = TORVOROSoundManager.sound().getMusicSource();
        GameFixture.EnterCity();
        Assert.Same(FactorySound.factory().musicTable[0], music.clip);
        GameFixture.StartRun();
        Assert.Same(FactorySound.factory().musicTable[1], music.clip);
        Assert.True(music.isPlaying && music.loop);
    }

    [Fact]
    public void ALaterStartLoadsTheConfigTheFirstOneWroteAndWithNoServerSetBothRunOffline()
    {
        string data = Path.Combine(game.DataPath, "second-start");
        // A folder of its own keeps this test's config apart from the fixture's data folder.
        string first = RunExample(data, false);
        Assert.Contains("first open: True", first);
        Assert.Contains("No data server set: running offline", first);
        Assert.Contains("first open: False", RunExample(data, false));
        // Each start counts, though the boot reads the config a second time.
        byte[] profile = File.ReadAllBytes(Path.Combine(data, "saves", "gameConfigSave"));
        // The boot reads the config twice, but the launch count goes up by one per start, so two
        // starts give 2.
        Assert.Equal(2, ((DiggerGameConfig)TORVOROFilesUtils.fromBytes(typeof(DiggerGameConfig), profile)).launchCount);
    }

    [Fact]
    public void AStartOnANewDayDownloadsAChangedDataFileAndUsesIt()
    {
        // The served digger list has one digger more than the bundled one.
        string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Data", "Digger2 - Diggers.txt"));
        // The digger rows begin right after the DIGGER line and end at the first empty line.
        int at = System.Array.IndexOf(lines, "DIGGER") + 1;
        for (; at < lines.Length && lines[at].Length > 0; at++)
        {
            // Each row gets one more column. The digger_id row gets the current digger count,
            // which is the next free id; every other row repeats its last value. For example, a
            // row "a\t1\t2" becomes "a\t1\t2\t2".
            lines[at] += "\t" + (lines[at].StartsWith("digger_id") ? GameData.getAllDiggersCount().ToString() : lines[at].Substring(lines[at].LastIndexOf('\t') + 1));
        }
        // The served file is encrypted with the same vector the game uses, so the download
        // decrypts like the bundled data.
        byte[] served = AesEncryptor.EncryptIV(Encoding.UTF8.GetBytes(string.Join("\n", lines)), TORVOROConst.encryptVector);
        string file = Path.Combine(game.ServerFolder, "Digger2 - Diggers");
        File.WriteAllBytes(file, served);
        try
        {
            string data = Path.Combine(game.DataPath, "new-day");
            // A first open skips the download (and, offline, finds no online save), so the next start
            // is the first on a new day.
            RunExample(data, false);
            // Only the second start, now online and on a new day, downloads the changed file.
            Assert.Contains("Downloaded data/Digger2 - Diggers", RunExample(data, true));
            // The downloaded file is stored byte for byte under data/.
            Assert.Equal(served, File.ReadAllBytes(Path.Combine(data, "data", "Digger2 - Diggers")));
            byte[] profile = File.ReadAllBytes(Path.Combine(data, "saves", "gameConfigSave"));
            DiggerGameConfig saved = (DiggerGameConfig)TORVOROFilesUtils.fromBytes(typeof(DiggerGameConfig), profile);
            Assert.Equal(GameData.getAllDiggersCount() + 1, saved.diggers.Length);
        }
        finally
        {
            // The served file is deleted even if an assertion fails, so other tests see the server
            // without it.
            File.Delete(file);
        }
    }

    [Fact]
    public void ADataFileSkipsItsDailySectionAndReadsDecimalsInTheDevicesLocale()
    {
        // A decimal and the reward calendars of the bundled file, after a DAILY section, on a
        // device that writes decimals with a comma.
        string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Data", "Digger2 - Diggers.txt"));
        // The decimal row is taken from the bundled file so the expected value matches the one it
        // holds.
        string decimalRow = System.Array.Find(lines, l => l.StartsWith("mineralOneTimeLostValueInPercent\t"));
        int rewards = System.Array.IndexOf(lines, "REWARDS");
        // The text is built from the header line, the decimal row, an empty line, a DAILY section
        // holding a comma decimal, another empty line, and then everything from REWARDS to the end
        // of the bundled file.
        string text = lines[0] + "\n" + decimalRow + "\n\nDAILY\nday\ta\t1,2\n\n" + string.Join("\n", lines, rewards, lines.Length - rewards);
        int sets = GameData.rewardsArray.Count;
        float lost = TORVORO.data().getFloat("mineralOneTimeLostValueInPercent", 0f);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma. The loader must still read the row as 2.5 and skip
        // the DAILY section.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            new CSVDataLoader().loadData(text);
            Assert.Equal(2.5f, TORVORO.data().getFloat("mineralOneTimeLostValueInPercent", 0f));
            // Loading the rewards again appends a second copy of every set, so the count doubles.
            Assert.Equal(2 * sets, GameData.rewardsArray.Count);
            // Day 17 of the last appended set must equal day 17 of the last bundled set.
            Assert.Equal(GameData.rewardsArray[sets - 1][17].rewards_value, GameData.rewardsArray[2 * sets - 1][17].rewards_value);
        }
        finally
        {
            // The culture, the float and the appended reward sets are put back so later tests see
            // the booted data.
            CultureInfo.CurrentCulture = culture;
            TORVORO.data().addFloat("mineralOneTimeLostValueInPercent", lost);
            GameData.rewardsArray.RemoveRange(sets, GameData.rewardsArray.Count - sets);
        }
    }

    /// <summary>Starts the example as a second process on the data folder, with or without the data server.</summary>
    public static string RunExample(string dataPath, bool online)
    {
        // The child process is started through dotnet on Example.dll beside the test assembly,
        // with the path quoted in case it contains spaces.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(System.AppContext.BaseDirectory, "Example.dll") + "\"");
        start.RedirectStandardOutput = true;
        start.Environment["GAME_DATA_PATH"] = dataPath;
        if (!online)
        {
            // The child inherits this process's environment, so removing GAME_SERVER is what makes
            // it run offline.
            start.Environment.Remove("GAME_SERVER");
        }
        using (Process run = Process.Start(start))
        {
            // Output is read to the end before waiting, so a full output pipe cannot stall the
            // child while the parent waits.
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.Contains("The city shows", output);
            return output;
        }
    }
}
