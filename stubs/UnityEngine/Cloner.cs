// Stand-in for the Unity engine: what Instantiate does. A GameObject is copied with its whole
// hierarchy and components; each component's serialized fields (public or [SerializeField], not
// [NonSerialized], of a serializable type) are copied as Unity's serializer would, and references to
// objects inside the copied hierarchy are pointed at their copies. Other Objects are copied alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                // A plain asset (ScriptableObject, Material, Texture...): a copy of its serialized fields.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                CopyFields(original, copy, new Dictionary<Object, Object>());
                return copy;
            }

            GameObject root = CloneAll(new[] { srcRoot }, parent, position, rotation, out Dictionary<Object, Object> map)[0];
            return original is Component oc ? map[oc] : root;
        }

        // Copies several hierarchies at once, so references between them point at the copies too
        // (a scene's root objects). Each copy is named after its original plus "(Clone)" (a scene's objects
        // keep their names).
        internal static GameObject[] CloneAll(IList<GameObject> originals, Transform parent, Vector3? position, Quaternion? rotation,
            out Dictionary<Object, Object> map, bool keepNames = false)
        {
            map = new Dictionary<Object, Object>();
            var roots = new GameObject[originals.Count];
            for (int i = 0; i < roots.Length; i++)
            {
                roots[i] = CopyTree(originals[i], map);
                roots[i].name = originals[i].name + (keepNames ? "" : "(Clone)");
            }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(pair.Key, pair.Value, map);

            foreach (GameObject root in roots)
            {
                Transform rt = root.m_Transform;
                if (parent != null)
                {
                    rt.m_Parent = parent;
                    parent.m_Children.Add(rt);
                }
                if (position.HasValue) rt.position = position.Value;
                if (rotation.HasValue) rt.rotation = rotation.Value;
            }
            foreach (GameObject root in roots)
                if (!root.m_IsAsset && root.activeInHierarchy) PlayerLoop.ActivateTree(root);
            return roots;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            Transform st = src.m_Transform, dt = go.m_Transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
                if (copy is MonoBehaviour mb) PlayerLoop.RegisterBehaviour(mb);
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.gameObject.m_Destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        // Fields Unity serializes on this type and its bases (the engine's own bookkeeping excluded).
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                        || t == typeof(Transform) || t == typeof(ScriptableObject)) continue;
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (!IsSerializableType(f.FieldType)) continue;
                        list.Add(f);
                    }
                }
                found = list.ToArray();
                s_Fields[type] = found;
                return found;
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            if (t.IsPointer || t.IsInterface || t.IsAbstract || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(Vector3).Assembly) return t.IsValueType || t.IsSerializable;
            // This stub treats decimal as serializable and copies it; Unity's serializer skips
            // decimal fields.
            if (t.Assembly == typeof(object).Assembly) return t == typeof(decimal);
            return t.IsSerializable;
        }

        static bool IsSerializableElement(Type t) =>
            !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value is Object uo)
            {
                if (Object.IsNull(uo)) return null;
                return map.TryGetValue(uo, out Object copy) ? copy : uo;
            }
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                if (value == null) return Array.CreateInstance(et, 0);
                var a = (Array)value;
                Array r = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var r = (IList)Activator.CreateInstance(type);
                if (value != null)
                    foreach (object item in (IList)value) r.Add(CopyValue(item, et, map, depth + 1));
                return r;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return value;
            if (type.IsValueType)
            {
                if (type.Assembly == typeof(Vector3).Assembly) return value;
                object boxed = value ?? Activator.CreateInstance(type);
                object copy = Activator.CreateInstance(type);
                CopySerializable(boxed, copy, map, depth);
                return copy;
            }
            // A [Serializable] class: Unity never leaves one null and copies it by value (to a depth of 7).
            if (depth > 7) return null;
            object instance;
            try { instance = Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return value; }
            if (value != null) CopySerializable(value, instance, map, depth);
            return instance;
        }

        static void CopySerializable(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth + 1));
        }
    }
}
