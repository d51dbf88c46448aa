// Stand-in for UnityEngine.GameObject (Unity engine, not rebuilt): active flag, component list, transform,
// GetComponent by assignable type and AddComponent with the Awake/OnEnable lifecycle; placeholder objects
// (missing prefabs) add a component they lack when it is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;
        internal bool isRoot;
        internal int placeholderDepth = -1;
        private Transform trans;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.AttachTo(this);
            components.Add(trans);
            UnityHost.RegisterRoot(this);
        }

        public Transform transform
        {
            get { return trans; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted, while Unity throws when set to a tag that is not defined in its
        /// tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        /// <summary>True for a blank placeholder (missing prefab) and everything made from it.</summary>
        public bool isPlaceholder
        {
            get { return placeholderDepth >= 0; }
            set { placeholderDepth = value ? Math.Max(placeholderDepth, 0) : -1; }
        }

        public bool activeSelf
        {
            get { return activeFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeFlag || destroyed)
                {
                    return false;
                }
                Transform p = trans.parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
            {
                return;
            }
            activeFlag = value;
            UnityHost.SyncHierarchy(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return UnityHost.AddComponent(this, type);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            // Unity's GetComponent returns null when nothing matches, while a placeholder here
            // gets the missing component added and returned.
            if (isPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return AddComponent(type);
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }
    }
}
