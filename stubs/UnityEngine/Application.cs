// Stand-in for UnityEngine.Application, SystemInfo and Debug (Unity engine, not rebuilt): the data folder
// (env GAME_DATA_PATH, else ~/.digger-game), a stable device id, OpenURL/Quit recorded, logs to the console.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The save folder: $GAME_DATA_PATH when set, else ~/.digger-game; read on every access and created.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".digger-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Nothing is opened: the URL the game asked for is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>Sends OnApplicationQuit (UnityHost.Quit); the host stops when UnityHost.QuitRequested.</summary>
        public static void Quit()
        {
            UnityHost.Quit();
        }
    }

    public static class SystemInfo
    {
        private static string id;

        /// <summary>Stable per machine and user: a hash of the machine and user names.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
}
