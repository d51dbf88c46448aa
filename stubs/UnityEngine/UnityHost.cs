// Stand-in for the Unity player loop (Unity engine, not rebuilt): the scene's root objects, the
// Awake/OnEnable/Start/Update/LateUpdate/OnDisable messages found by reflection, deferred destroys,
// animation events and trigger contacts sent to an object, and the blank placeholders that stand for
// missing prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>Serialized fields of a placeholder are filled down to this depth of placeholder children.</summary>
        public const int MaxPlaceholderDepth = 5;

        private static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int suspended;
        private static bool behavioursDirty;

        public static bool QuitRequested { get; private set; }

        /// <summary>Runs one frame: pending scene loads, Start, Update, LateUpdate, then the deferred destroys.</summary>
        public static void RunFrame(float seconds)
        {
            // Only Start, Update and LateUpdate run in this loop; Unity's player loop also calls
            // FixedUpdate and steps physics, neither of which happens here.
            Time.Advance(seconds);
            try
            {
                SceneManagement.SceneManager.ProcessPending();
                MonoBehaviour[] snapshot = behaviours.ToArray();
                foreach (MonoBehaviour b in snapshot)
                {
                    if (!b.started && CanRun(b))
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
                snapshot = behaviours.ToArray();
                foreach (MonoBehaviour b in snapshot)
                {
                    if (b.started && CanRun(b))
                    {
                        Send(b, "Update");
                    }
                }
                Animator.DeliverEvents();
                foreach (MonoBehaviour b in snapshot)
                {
                    if (b.started && CanRun(b))
                    {
                        Send(b, "LateUpdate");
                    }
                }
            }
            finally
            {
                ProcessDestroyQueue();
            }
        }

        public static void ReportTriggerStay(Collider2D receiver, Collider2D other)
        {
            SendToObject(receiver, "OnTriggerStay2D", other);
        }

        public static void ReportTriggerExit(Collider2D receiver, Collider2D other)
        {
            SendToObject(receiver, "OnTriggerExit2D", other);
        }

        /// <summary>Sends OnApplicationQuit to every live script (once), marks the application as quitting, saves PlayerPrefs.</summary>
        public static void Quit()
        {
            if (QuitRequested)
            {
                return;
            }
            QuitRequested = true;
            // Nothing is torn down here: no OnDisable or OnDestroy is sent, whereas Unity sends
            // both to the remaining objects as the application quits.
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.awoken)
                {
                    Send(b, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        /// <summary>Root objects of the loaded scenes (placeholder prefab templates are not in a scene).</summary>
        public static GameObject[] GetRootObjects()
        {
            return roots.FindAll(g => !g.destroyed).ToArray();
        }

        /// <summary>A blank placeholder root object in the scene: GetComponent adds what it lacks.</summary>
        public static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name);
            go.placeholderDepth = 0;
            return go;
        }

        internal static GameObject CreatePlaceholderAsset(string name)
        {
            GameObject go = new GameObject(name);
            go.placeholderDepth = 0;
            go.activeFlag = false;
            UnregisterRoot(go);
            go.isAsset = true;
            return go;
        }

        internal static GameObject CreatePlaceholderChild(Transform parent, string name, Type componentType)
        {
            GameObject go = new GameObject(name);
            go.placeholderDepth = parent.gameObject.placeholderDepth + 1;
            go.transform.SetParent(parent, false);
            if (componentType != null && componentType != typeof(Transform))
            {
                go.AddComponent(componentType);
            }
            return go;
        }

        internal static void RegisterRoot(GameObject go)
        {
            if (!go.isAsset && !go.destroyed && !go.isRoot)
            {
                go.isRoot = true;
                roots.Add(go);
            }
        }

        internal static void UnregisterRoot(GameObject go)
        {
            if (go.isRoot)
            {
                go.isRoot = false;
                roots.Remove(go);
            }
        }

        internal static void BeginSuspend()
        {
            suspended++;
        }

        internal static void EndSuspend()
        {
            suspended--;
        }

        /// <summary>Sends pending Awake/OnEnable/OnDisable to every object of the loaded scenes.</summary>
        internal static void SyncAll()
        {
            foreach (GameObject root in roots.ToArray())
            {
                SyncHierarchy(root);
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("AddComponent: " + type + " is not a concrete Component");
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in req.types)
                {
                    if (t != null && !HasComponent(go, t))
                    {
                        AddComponent(go, t);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (go.isPlaceholder)
            {
                BeginSuspend();
                try
                {
                    FillSerializedFields(c, go.placeholderDepth);
                }
                finally
                {
                    EndSuspend();
                }
                SyncComponent(c);
                SyncHierarchy(go);
            }
            else
            {
                SyncComponent(c);
            }
            return c;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.AttachTo(go);
            go.components.Add(c);
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
            }
        }

        private static bool HasComponent(GameObject go, Type t)
        {
            foreach (Component c in go.components)
            {
                if (!c.destroyed && t.IsInstanceOfType(c))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>Fills a placeholder component's null serialized fields as a prefab would have them.</summary>
        private static void FillSerializedFields(Component c, int depth)
        {
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!IsSerializedField(f) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (ft == typeof(string))
                    {
                        f.SetValue(c, "");
                    }
                    else if (depth < MaxPlaceholderDepth && (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)))
                    {
                        GameObject child = CreatePlaceholderChild(c.transform, f.Name, ft == typeof(GameObject) ? null : ft);
                        f.SetValue(c, ft == typeof(GameObject) ? (object)child : child.GetComponent(ft));
                    }
                }
            }
        }

        private static bool CanRun(MonoBehaviour b)
        {
            return b.awoken && !b.destroyed && !b.destroyPending && !b.gameObject.destroyPending && b.isActiveAndEnabled;
        }

        /// <summary>Sends the Awake/OnEnable/OnDisable a component is owed by its object's state.</summary>
        internal static void SyncComponent(Component c)
        {
            if (suspended > 0 || c.destroyed)
            {
                return;
            }
            GameObject go = c.gameObject;
            if (!go.activeInHierarchy)
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).onEnableSent)
                {
                    ((MonoBehaviour)c).onEnableSent = false;
                    Send(c, "OnDisable");
                }
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour)
                {
                    Send(c, "Awake");
                }
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            bool on = mb.enabled && !mb.destroyed && go.activeInHierarchy;
            if (on && !mb.onEnableSent)
            {
                mb.onEnableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!on && mb.onEnableSent)
            {
                mb.onEnableSent = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void SyncHierarchy(GameObject go)
        {
            if (suspended > 0 || go.destroyed || go.isAsset)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                SyncComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                SyncHierarchy(child.gameObject);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            lock (messages)
            {
                MethodInfo found;
                if (messages.TryGetValue((type, message), out found))
                {
                    return found;
                }
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (m.Name == message && m.GetParameters().Length == argCount)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                messages[(type, message)] = found;
                return found;
            }
        }

        /// <summary>Calls the named message on a script if its class (or a base) declares it; logs what it throws.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e);
            }
        }

        internal static void ReportException(Exception e)
        {
            Debug.LogException(e);
        }

        internal static void SendToObject(Component receiver, string message, params object[] args)
        {
            if (receiver == null || !receiver.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in receiver.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && c.awoken && !c.destroyed && !c.destroyPending)
                {
                    Send(c, message, args);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed || obj.destroyPending)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted.");
                return;
            }
            if (obj is GameObject)
            {
                MarkPending((GameObject)obj);
            }
            obj.destroyPending = true;
            destroyQueue.Add(obj);
        }

        private static void MarkPending(GameObject go)
        {
            go.destroyPending = true;
            foreach (Component c in go.components)
            {
                c.destroyPending = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkPending(child.gameObject);
            }
        }

        private static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                SendTeardown(go);
                go.transform.DetachQuietly();
                UnregisterRoot(go);
                MarkDestroyed(go);
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if (c is Transform)
                {
                    return;
                }
                TeardownComponent(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                behavioursDirty = true;
            }
            else
            {
                obj.destroyed = true;
            }
            if (behavioursDirty)
            {
                behaviours.RemoveAll(b => b.destroyed);
                behavioursDirty = false;
            }
        }

        private static void SendTeardown(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                TeardownComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                SendTeardown(child.gameObject);
            }
        }

        private static void TeardownComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed)
            {
                return;
            }
            if (mb.onEnableSent)
            {
                mb.onEnableSent = false;
                Send(mb, "OnDisable");
            }
            if (mb.awoken)
            {
                Send(mb, "OnDestroy");
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            behavioursDirty = true;
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }
}
