// Stand-in for EasyMobile.GameServices (Easy Mobile sign-in/leaderboards/cloud saves plugin, not rebuilt):
// the player is never signed in, so every request answers failure and nothing is posted or stored.
using System;

namespace EasyMobile
{
    public static class GameServices
    {
        public static string UserName
        {
            get { return ""; }
        }

        public static bool IsInitialized()
        {
            return false;
        }

        public static void Init()
        {
        }

        public static void ReportScore(long score, string leaderboardName, Action<bool> done)
        {
            if (done != null)
            {
                done(false);
            }
        }

        public static void ShowLeaderboardUI()
        {
        }

        public static void UnlockAchievement(string id, Action<bool> done)
        {
            if (done != null)
            {
                done(false);
            }
        }

        public static void SaveGame(string name, byte[] data, Action<bool> done)
        {
            if (done != null)
            {
                done(false);
            }
        }

        public static void LoadGame(string name, Action<bool, byte[]> done)
        {
            if (done != null)
            {
                done(false, null);
            }
        }
    }
}
