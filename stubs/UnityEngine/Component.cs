// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine, not rebuilt): the owner
// object, component look-ups, the enabled flag with OnEnable/OnDisable; messages (Awake, Start, Update...)
// are found by reflection and sent by UnityHost.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;
        internal bool awoken;

        internal void AttachTo(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return (object)owner == null ? null : owner.transform; }
        }

        public override string name
        {
            get { return (object)owner == null ? base.name : owner.name; }
            set
            {
                if ((object)owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;
        internal bool onEnableSent;
        internal bool started;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if ((object)gameObject != null)
                {
                    UnityHost.SyncComponent(this);
                }
            }
        }

        internal void SetEnabledQuiet(bool value)
        {
            enabledFlag = value;
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && !destroyed && (object)gameObject != null && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// This does nothing, while Unity stops every coroutine running on the behaviour.
        /// </summary>
        public void StopAllCoroutines()
        {
        }
    }
}
