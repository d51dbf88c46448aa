// Stand-in for UnityEngine.SceneManagement (Unity engine, not rebuilt): scenes are code builders the host
// registers per build index. A Single load destroys every root not kept by DontDestroyOnLoad, then builds;
// an Additive load only builds. While a builder runs, Awake/OnEnable wait until the whole scene exists.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static readonly List<(int index, LoadSceneMode mode)> pending = new List<(int, LoadSceneMode)>();
        private static int activeIndex = -1;

        public static void RegisterScene(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }

        /// <summary>Immediate Single load (the host uses it for scene 0).</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Load(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Load(sceneBuildIndex, mode);
        }

        /// <summary>Deferred load, done at the start of the next UnityHost.RunFrame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            pending.Add((sceneBuildIndex, mode));
            return new AsyncOperation();
        }

        internal static void ProcessPending()
        {
            while (pending.Count > 0)
            {
                var next = pending[0];
                pending.RemoveAt(0);
                Load(next.index, next.mode);
            }
        }

        private static void Load(int index, LoadSceneMode mode)
        {
            Action build;
            if (!builders.TryGetValue(index, out build))
            {
                Debug.LogError("Scene with build index " + index + " is not registered");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in UnityHost.GetRootObjects())
                {
                    if (!root.dontDestroyOnLoad)
                    {
                        UnityHost.DestroyNow(root);
                    }
                }
                activeIndex = index;
            }
            UnityHost.BeginSuspend();
            try
            {
                build();
            }
            finally
            {
                UnityHost.EndSuspend();
            }
            UnityHost.SyncAll();
        }
    }
}
