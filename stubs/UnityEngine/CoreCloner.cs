// Stand-in for Unity's Instantiate copy: deep-copies a GameObject tree with its components' serialized fields, references inside the tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation, bool worldStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (comp != null)
            {
                go = comp.m_GameObject;
            }
            if (go == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject clone = EngineHost.BuildAsset(() => CopyTree(go, map));
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component src = pair.Key as Component;
                if (src != null && !(src is Transform))
                {
                    CopyFields(src, pair.Value, map);
                }
            }
            clone.name = go.name + "(Clone)";
            Transform ct = clone.transform;
            if (parent != null)
            {
                ct.SetParentRaw(parent);
                if (worldStays)
                {
                    ct.position = go.transform.position;
                    ct.rotation = go.transform.rotation;
                }
            }
            if (placed)
            {
                ct.position = position;
                ct.rotation = rotation;
            }
            bool live = !EngineHost.BuildingAsset && (parent == null || !parent.m_GameObject.m_IsAsset);
            if (live)
            {
                EngineHost.MakeLiveTree(clone, true);
            }
            else if (parent == null)
            {
                EngineHost.NoteBuilt(clone);
            }
            return comp != null ? map[comp] : clone;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.isStatic = src.isStatic;
            dst.hideFlags = src.hideFlags;
            Transform st = src.transform;
            Transform dt = dst.transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component n = dst.NewComponent(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)n).m_Enabled = b.m_Enabled;
                }
                map[c] = n;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CopyTree(child.m_GameObject, map);
                cc.transform.SetParentRaw(dt);
            }
            return dst;
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);
        }

        // Fields Unity would carry over: for the game's scripts the public or [SerializeField] ones; for the stand-ins' own types every field (they stand for native state).
        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] found;
            if (s_Fields.TryGetValue(type, out found))
            {
                return found;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                // Only types from the Assembly-CSharp assembly get the public-or-[SerializeField]
                // filter, so a script type from any other assembly has every field copied here,
                // private ones included, whereas Unity applies that filter to scripts in every
                // assembly.
                bool gameType = t.Assembly.GetName().Name == "Assembly-CSharp";
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (gameType && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))))
                    {
                        continue;
                    }
                    if (!IsCopyable(f.FieldType))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            found = list.ToArray();
            s_Fields[type] = found;
            return found;
        }

        private static bool IsCopyable(Type t)
        {
            // Any struct counts as copyable here; Unity serializes only structs marked
            // [Serializable] and its own built-in ones, so on a Unity clone other struct fields
            // come out at their default.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsCopyable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsCopyable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType || t == typeof(object))
            {
                return false;
            }
            string ns = t.Namespace ?? "";
            if (ns == "System" || ns.StartsWith("System."))
            {
                return false;
            }
            return t.IsSerializable;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null)
            {
                // A null reference to a plain serializable class stays null in this stub; Unity's
                // serializer cannot store null for such a field and gives the clone a fresh
                // instance instead.
                return null;
            }
            Object o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string)
            {
                return v;
            }
            if (depth > 8)
            {
                return v;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (!IsCopyable(t))
            {
                return v;
            }
            object n;
            try
            {
                // The copy takes the value's runtime type; Unity, outside [SerializeReference],
                // serializes by the field's declared type, so a subclass instance would come back
                // as the base class there.
                n = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                n = FormatterServices.GetUninitializedObject(t);
            }
            foreach (FieldInfo f in FieldsOf(t))
            {
                f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
            }
            return n;
        }

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Object a, Object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(Object o)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
