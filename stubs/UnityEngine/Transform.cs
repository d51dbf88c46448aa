// Stand-in for UnityEngine.Transform (Unity engine, not rebuilt): parent/children tree, positions
// (world = parent world + local; rotation and scale do not move children), scale, angles, Find by name
// and enumeration of the direct children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentT;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            get { return (object)parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = (object)parentT == null ? value : value - parentT.position; }
        }

        public Vector3 eulerAngles
        {
            // Angles are plain per-axis sums with no wrap into 0 to 360, whereas Unity composes
            // the rotations as quaternions and reports eulerAngles in that range.
            get { return (object)parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
            set { localEulerAngles = (object)parentT == null ? value : value - parentT.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return (object)parentT == null ? this : parentT.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if ((object)newParent == (object)parentT)
            {
                return;
            }
            Vector3 world = position;
            Vector3 angles = eulerAngles;
            if ((object)parentT != null)
            {
                parentT.children.Remove(this);
            }
            else
            {
                UnityHost.UnregisterRoot(gameObject);
            }
            parentT = newParent;
            if ((object)parentT != null)
            {
                parentT.children.Add(this);
            }
            else
            {
                UnityHost.RegisterRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = angles;
            }
            UnityHost.SyncHierarchy(gameObject);
        }

        internal void DetachQuietly()
        {
            if ((object)parentT != null)
            {
                parentT.children.Remove(this);
                parentT = null;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Child by name, or a path "a/b". On a placeholder a missing child is created blank.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = current.children.Find(c => c.name == part && !c.destroyed);
                // Unity's Find gives null for a missing child; only on a placeholder does this
                // stub make a blank one instead.
                if ((object)found == null && current.gameObject.isPlaceholder)
                {
                    found = UnityHost.CreatePlaceholderChild(current, part, null).transform;
                }
                if ((object)found == null)
                {
                    return null;
                }
                current = found;
            }
            return current;
        }

        public void Translate(float x, float y, float z)
        {
            // The step is added unrotated, whereas Unity's default Space.Self turns it by the
            // object's rotation first.
            localPosition = localPosition + new Vector3(x, y, z);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }
    }
}
