// Stands in for what the Unity editor's saved scenes and prefabs provide: serialized references that a builder left
// null are filled with blank placeholder objects, and Instantiate copies serialized fields (cloning the hierarchy,
// remapping references into it) as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<(Type, bool), List<FieldInfo>> s_Fields = new Dictionary<(Type, bool), List<FieldInfo>>();

        /// <summary>Serialized fields of a script or [Serializable] class (public or [SerializeField], not static/readonly/[NonSerialized]);
        /// allFields: every instance field (engine component state). Stops at the engine base classes.</summary>
        internal static List<FieldInfo> Fields(Type type, bool allFields)
        {
            var key = (type, allFields);
            if (s_Fields.TryGetValue(key, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!allFields && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            s_Fields[key] = list;
            return list;
        }

        internal static bool IsSerializable(Type t)
        {
            // Any struct is treated as serializable here, while Unity serializes only primitives,
            // enums, its built-in structs and structs marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // The element type is checked recursively, so nested collections such as
            // List<List<int>> pass, which Unity's serializer does not serialize.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }
        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System") && !t.IsGenericTypeDefinition;

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }

    internal static class Placeholders
    {
        /// <summary>Fills null serialized references of every script built since the last fill.</summary>
        internal static void FillAll()
        {
            foreach (var mb in EngineHost.s_Scripts.ToArray())
            {
                if (mb.m_Filled || mb.m_Destroyed) continue;
                mb.m_Filled = true;
                if (EngineHost.IsEngineType(mb.GetType())) continue;
                Fill(mb, mb.GetType(), mb, 0);
            }
        }

        /// <summary>Null serialized references get placeholders; [Serializable] class values already there (also as list
        /// or array elements) are filled the same way, as Unity's deserializer leaves no null inside them.</summary>
        static void Fill(object target, Type type, Component owner, int depth)
        {
            foreach (var f in Serialization.Fields(type, false))
            {
                var ft = f.FieldType;
                if (ft.IsValueType) continue;
                var cur = f.GetValue(target);
                if (cur == null)
                {
                    // No inspector could have set a hidden reference: it stays null, as in a scene.
                    if (typeof(Object).IsAssignableFrom(ft) && f.GetCustomAttribute<HideInInspector>() != null) continue;
                    object v = Make(ft, f.Name, owner, depth);
                    if (v != null) f.SetValue(target, v);
                    continue;
                }
                if (depth >= 7 || cur is Object || cur is string) continue;
                if (cur is IList list)
                {
                    var et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType ? ft.GetGenericArguments()[0] : null;
                    if (et == null || !Serialization.IsSerializableClass(et)) continue;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] == null) list[i] = Make(et, f.Name, owner, depth);
                        else Fill(list[i], list[i].GetType(), owner, depth + 1);
                    }
                    continue;
                }
                if (Serialization.IsSerializableClass(cur.GetType())) Fill(cur, cur.GetType(), owner, depth + 1);
            }
        }

        static object Make(Type ft, string name, Component owner, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft == typeof(GameObject)) return NewObject(name, owner);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (!EngineHost.IsEngineType(ft) || ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) return null;
                var go = NewObject(name, owner);
                return ft == typeof(Transform) ? go.transform : go.AddComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (!EngineHost.IsEngineType(ft) || ft.IsAbstract) return null;
                var o = (Object)Serialization.NewInstance(ft);
                o.name = name;
                return o;
            }
            if (Serialization.IsSerializableClass(ft) && depth < 7)
            {
                var inst = Serialization.NewInstance(ft);
                Fill(inst, ft, owner, depth + 1);
                return inst;
            }
            return null;
        }

        static GameObject NewObject(string name, Component owner)
        {
            var go = EngineHost.NewPlaceholder(name);
            var ownerGo = owner.m_GameObject;
            if (ownerGo.IsAsset) go.m_Transform.SetParent(ownerGo.Root.m_Transform, false);
            else go.m_PlaceholderOwner = owner;
            return go;
        }

        /// <summary>Whether a serialized field of a script under one of the roots references something inside prefab.</summary>
        internal static bool IsReferencedFrom(GameObject prefab, HashSet<GameObject> roots)
        {
            foreach (var mb in EngineHost.s_Scripts)
            {
                if (mb.m_Destroyed || !roots.Contains(mb.m_GameObject.Root)) continue;
                if (Refers(mb, mb.GetType(), prefab, 0)) return true;
            }
            return false;
        }
        static bool Refers(object target, Type type, GameObject prefab, int depth)
        {
            foreach (var f in Serialization.Fields(type, false))
                if (!f.FieldType.IsValueType && ValueRefers(f.GetValue(target), prefab, depth)) return true;
            return false;
        }
        static bool ValueRefers(object v, GameObject prefab, int depth)
        {
            switch (v)
            {
                case null: return false;
                case string _: return false;
                case GameObject g: return !g.m_Destroyed && g.Root == prefab;
                case Component c: return !c.m_Destroyed && c.m_GameObject != null && c.m_GameObject.Root == prefab;
                case Object _: return false;
                case IList l:
                    foreach (var e in l) if (ValueRefers(e, prefab, depth)) return true;
                    return false;
            }
            return depth < 7 && Serialization.IsSerializableClass(v.GetType()) && Refers(v, v.GetType(), prefab, depth + 1);
        }
    }

    internal static class Cloner
    {
        /// <summary>Clones src's hierarchy; returns the map from every source GameObject/Component to its copy.</summary>
        internal static Dictionary<Object, Object> CloneHierarchy(GameObject src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component s, Component d)>();
            Vector3 wp = src.m_Transform.position; Quaternion wr = src.m_Transform.rotation; Vector3 ws = src.m_Transform.lossyScale;
            var root = CloneGo(src, map, pairs);
            root.name = src.name + "(Clone)";
            var rt = root.m_Transform;
            if (parent is null || parent.m_Destroyed) parent = null;
            if (parent != null) { rt.m_Parent = parent; parent.m_Children.Add(rt); }
            if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot ?? Quaternion.identity; }
            else if (parent == null || worldStays)
            {
                rt.position = wp; rt.rotation = wr;
                if (parent != null) { var ps = parent.lossyScale; rt.m_LocalScale = new Vector3(ws.x / (ps.x == 0 ? 1 : ps.x), ws.y / (ps.y == 0 ? 1 : ps.y), ws.z / (ps.z == 0 ? 1 : ps.z)); }
            }
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            if (EngineHost.s_Building == 0)
                foreach (var (_, d) in pairs) if (d is MonoBehaviour mb) EngineHost.Activate(mb);
            return map;
        }

        static GameObject CloneGo(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var d = new GameObject(s.name) { m_ActiveSelf = s.m_ActiveSelf, layer = s.layer, tag = s.tag, m_Placeholder = s.m_Placeholder };
            if (s.m_Transform is RectTransform) d.AddComponent<RectTransform>();
            var st = s.m_Transform; var dt = d.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalRotation = st.m_LocalRotation; dt.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform sr && dt is RectTransform dr) { dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot; dr.sizeDelta = sr.sizeDelta; }
            map[s] = d; map[st] = dt;
            foreach (var c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Serialization.NewInstance(c.GetType());
                d.Attach(nc);
                nc.m_Serial = 0;
                EngineHost.RegisterClone(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (var ch in s.m_Transform.m_Children.ToArray())
            {
                if (ch.m_Destroyed) continue;
                var cd = CloneGo(ch.m_GameObject, map, pairs);
                cd.m_Transform.m_Parent = dt; dt.m_Children.Add(cd.m_Transform);
            }
            return d;
        }

        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour sb && d is Behaviour db) db.m_Enabled = sb.m_Enabled;
            bool all = EngineHost.IsEngineType(s.GetType());
            foreach (var f in Serialization.Fields(s.GetType(), all))
                f.SetValue(d, Copy(f.GetValue(s), map, all, 0));
        }

        static object Copy(object v, Dictionary<Object, Object> map, bool all, int depth)
        {
            switch (v)
            {
                case null: return null;
                case string _: return v;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, all, depth), i);
                return na;
            }
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in l) nl.Add(Copy(e, map, all, depth));
                return nl;
            }
            if (depth < 10 && Serialization.IsSerializableClass(t))
            {
                var inst = Serialization.NewInstance(t);
                foreach (var f in Serialization.Fields(t, all && EngineHost.IsEngineType(t)))
                    f.SetValue(inst, Copy(f.GetValue(v), map, all, depth + 1));
                return inst;
            }
            return v;
        }
    }
}
