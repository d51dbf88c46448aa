// Stand-in for Unity's Instantiate (Unity engine, not rebuilt): deep-clones a GameObject hierarchy with
// its components. As Unity's serializer does, a script's serialized fields (public or [SerializeField])
// are copied and its other fields keep their initial values; stand-in components (UnityEngine, NGUI,
// Spine...) copy all their state. References into the cloned hierarchy are remapped to the clones;
// arrays and lists are copied. Awake/OnEnable of an active clone run before Instantiate returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Object Instantiate(Object original, Transform parent)
        {
            return Instantiate(original, parent, null, null);
        }

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if ((object)source == null)
            {
                // Assets that are neither game objects nor components get a MemberwiseClone here,
                // so every field is copied and reference fields are shared. Unity's Instantiate
                // copies only serialized data.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            UnityHost.BeginSuspend();
            try
            {
                clone = CloneObjects(source, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                clone.name = source.name + "(Clone)";
                if (source.isAsset)
                {
                    clone.activeFlag = true;
                }
                if ((object)parent != null)
                {
                    clone.transform.SetParent(parent, false);
                }
                if (position.HasValue)
                {
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                UnityHost.EndSuspend();
            }
            UnityHost.SyncHierarchy(clone);
            return (Object)map[original];
        }

        private static GameObject CloneObjects(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name);
            go.activeFlag = src.activeFlag;
            go.tag = src.tag;
            go.layer = src.layer;
            go.placeholderDepth = src.placeholderDepth;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                UnityHost.Attach(go, copy);
                if (c is Behaviour)
                {
                    ((Behaviour)copy).SetEnabledQuiet(((Behaviour)c).enabled);
                }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (!child.destroyed)
                {
                    CloneObjects(child.gameObject, map).transform.SetParent(go.transform, false);
                }
            }
            return go;
        }

        private static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool all = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!f.IsInitOnly && (all || IsSerialized(f)))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsArray)
            {
                return IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object) || t.IsGenericType)
            {
                return false;
            }
            return t.IsValueType ? (t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false)) : (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        private static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate)
            {
                return v;
            }
            object mapped;
            if (v is Object)
            {
                return map.TryGetValue(v, out mapped) ? mapped : v;
            }
            if (v is Array)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            // Past 8 levels of nesting, counting arrays and lists, a plain object is shared with
            // the source rather than copied, whereas Unity gives the clone its own instances.
            if (depth < 8 && IsSerializableType(t))
            {
                // No constructor runs here, and below every field of the nested object is copied,
                // serialized or not. Unity builds such objects with their constructor and copies
                // only their serialized fields.
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                {
                    foreach (FieldInfo f in k.GetFields(Fields))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                    }
                }
                return copy;
            }
            return v;
        }
    }
}
