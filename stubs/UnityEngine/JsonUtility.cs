// Stands in for UnityEngine.JsonUtility on Newtonsoft.Json: public and [SerializeField] fields only (no properties),
// [Serializable] classes nested, enums as numbers; null strings / lists / nested classes are written as "", [] and {}
// as Unity's serializer does.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var l = new List<MemberInfo>();
                var chain = new List<Type>();
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) chain.Insert(0, t);
                foreach (var t in chain)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                        if (!Serialization.IsSerializable(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                        l.Add(f);
                    }
                return l;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true; p.Writable = true;
                var ft = ((FieldInfo)member).FieldType;
                if (!ft.IsValueType) p.ValueProvider = new NonNull(p.ValueProvider, ft);
                return p;
            }
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null || objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    c.DefaultCreator = () => Serialization.NewInstance(objectType);
                c.DefaultCreatorNonPublic = false;
                return c;
            }
        }

        /// <summary>Writes null strings/lists/arrays/serializable classes as "", [], {} (Unity never writes null).</summary>
        sealed class NonNull : IValueProvider
        {
            readonly IValueProvider m_Inner; readonly Type m_Type;
            public NonNull(IValueProvider inner, Type type) { m_Inner = inner; m_Type = type; }
            public void SetValue(object target, object value) => m_Inner.SetValue(target, value);
            public object GetValue(object target)
            {
                var v = m_Inner.GetValue(target);
                if (v != null) return v;
                if (m_Type == typeof(string)) return "";
                if (m_Type.IsArray) return Array.CreateInstance(m_Type.GetElementType(), 0);
                if (m_Type.IsGenericType && m_Type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(m_Type);
                if (Serialization.IsSerializableClass(m_Type)) return Serialization.NewInstance(m_Type);
                return null;
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            FloatParseHandling = FloatParseHandling.Double,
        };
        static readonly JsonSerializerSettings s_Pretty = new JsonSerializerSettings
        {
            ContractResolver = s_Settings.ContractResolver,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? s_Pretty : s_Settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // This stub does not reject types derived from UnityEngine.Object before
            // deserializing, unlike Unity's FromJson, which throws an ArgumentException for them
            // and supports only plain classes and structs.
            try { return JsonConvert.DeserializeObject(json, type, s_Settings); }
            catch (JsonException ex) { throw new ArgumentException("JSON parse error: " + ex.Message, ex); }
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings);
        }
    }
}
