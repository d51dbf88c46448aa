// Stand-in for UnityEngine.SceneManagement (Unity engine, not rebuilt): scenes are code builders the host
// registers per build index. A Single load destroys every root not kept by DontDestroyOnLoad, then builds;
// an Additive load only builds. While a builder runs, Awake/OnEnable wait until the whole scene exists.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }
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
        public string name { get; internal set; }

        public bool IsValid()
        {
            return buildIndex >= 0;
        }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pending = new List<(int, LoadSceneMode, AsyncOperation)>();
        private static int activeIndex = -1;

        public static int sceneCountInBuildSettings
        {
            get { return builders.Count; }
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex, name = "Scene" + activeIndex };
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
            AsyncOperation op = new AsyncOperation();
            pending.Add((sceneBuildIndex, mode, op));
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        internal static void ProcessPending()
        {
            while (pending.Count > 0)
            {
                var next = pending[0];
                pending.RemoveAt(0);
                Load(next.index, next.mode);
                next.op.isDone = true;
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
