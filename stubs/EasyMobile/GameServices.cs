// Stand-in for EasyMobile.GameServices (Easy Mobile sign-in/leaderboards/cloud saves plugin, not rebuilt):
// Init signs the local player in under the machine's user name; saved games are files in a folder of their
// own, outside the game's data folder (environment variable GAME_CLOUD_PATH, else ~/.digger-cloud); posted
// scores, unlocked achievements and leaderboard screens shown are kept so they can be read back.
using System;
using System.Collections.Generic;
using System.IO;

namespace EasyMobile
{
    public static class GameServices
    {
        private static bool signedIn;

        /// <summary>The last score posted per leaderboard.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly HashSet<string> UnlockedAchievements = new HashSet<string>();
        public static int LeaderboardUIShown;

        public static string UserName
        {
            get { return signedIn ? Environment.UserName : ""; }
        }

        public static string SavesFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_CLOUD_PATH");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".digger-cloud") : folder;
            }
        }

        public static bool IsInitialized()
        {
            return signedIn;
        }

        public static void Init()
        {
            signedIn = true;
        }

        public static void ReportScore(long score, string leaderboardName, Action<bool> done)
        {
            if (signedIn)
            {
                lock (Scores)
                {
                    Scores[leaderboardName] = score;
                }
            }
            if (done != null)
            {
                done(signedIn);
            }
        }

        public static void ShowLeaderboardUI()
        {
            if (signedIn)
            {
                LeaderboardUIShown++;
            }
        }

        public static void UnlockAchievement(string id, Action<bool> done)
        {
            if (signedIn)
            {
                lock (UnlockedAchievements)
                {
                    UnlockedAchievements.Add(id);
                }
            }
            if (done != null)
            {
                done(signedIn);
            }
        }

        public static void SaveGame(string name, byte[] data, Action<bool> done)
        {
            bool saved = false;
            if (signedIn && data != null)
            {
                Directory.CreateDirectory(SavesFolder);
                File.WriteAllBytes(Path.Combine(SavesFolder, name), data);
                saved = true;
            }
            if (done != null)
            {
                done(saved);
            }
        }

        public static void LoadGame(string name, Action<bool, byte[]> done)
        {
            string path = Path.Combine(SavesFolder, name);
            byte[] data = signedIn && File.Exists(path) ? File.ReadAllBytes(path) : null;
            if (done != null)
            {
                done(data != null, data);
            }
        }
    }
}
