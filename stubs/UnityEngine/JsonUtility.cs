// Stand-in for UnityEngine.JsonUtility (no Unity runs here): Newtonsoft.Json does the work, with a contract resolver that keeps JsonUtility's rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Fields only: public, or any access with [SerializeField]; not static, const, readonly or [NonSerialized].
    /// Field types: primitives, strings, enums (as numbers), [Serializable] classes and structs, one-level arrays and List&lt;T&gt; of those.
    /// A field missing from the text, or whose value has another type, keeps its initial value.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializer s_Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnlyResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
            Error = (sender, e) => e.ErrorContext.Handled = true,
        });

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            StringWriter sw = new StringWriter();
            using (JsonTextWriter writer = new JsonTextWriter(sw))
            {
                writer.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                writer.Indentation = 4;
                s_Serializer.Serialize(writer, obj);
            }
            return sw.ToString();
        }

        public static T FromJson<T>(string json)
        {
            object obj = FromJson(json, typeof(T));
            return obj == null ? default(T) : (T)obj;
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            JObject root = Parse(json);
            if (root == null) return null;
            // Any type, including one derived from Object, is created here: through its
            // parameterless constructor when it has one, otherwise with no constructor run at all.
            // Unity's FromJson instead throws an ArgumentException for MonoBehaviour and
            // ScriptableObject types.
            object obj = FieldsOnlyResolver.Create(type);
            using (JsonReader reader = root.CreateReader()) s_Serializer.Populate(reader, obj);
            return obj;
        }

        // The whole text must be one JSON object; trailing NULs (padding of decrypted saves) are ignored.
        private static JObject Parse(string json)
        {
            json = json.TrimEnd('\0');
            if (json.Trim().Length == 0) return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    JToken token = JToken.ReadFrom(reader);
                    if (reader.Read()) throw new ArgumentException("JSON parse error: The document root must not be followed by other values.");
                    if (!(token is JObject)) throw new ArgumentException("JSON must represent an object type.");
                    return (JObject)token;
                }
            }
            catch (JsonReaderException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        private sealed class FieldsOnlyResolver : DefaultContractResolver
        {
            internal static object Create(Type type)
            {
                if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    return Activator.CreateInstance(type, true);
                return RuntimeHelpers.GetUninitializedObject(type);
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (objectType.IsPrimitive || objectType.IsEnum || objectType == typeof(string) || objectType.IsArray || IsList(objectType)
                    || Nullable.GetUnderlyingType(objectType) != null || objectType == typeof(object) || typeof(IEnumerable).IsAssignableFrom(objectType))
                    return base.CreateContract(objectType);
                JsonObjectContract contract = CreateObjectContract(objectType);
                contract.OverrideCreator = null;
                contract.DefaultCreator = () => Create(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                // Base classes' fields first; engine classes (Object, Component, MonoBehaviour...) contribute none.
                List<Type> chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t.Assembly == typeof(JsonUtility).Assembly && typeof(Object).IsAssignableFrom(t)) break;
                    chain.Insert(0, t);
                }
                List<MemberInfo> members = new List<MemberInfo>();
                HashSet<string> names = new HashSet<string>();
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !IsSerializableType(f.FieldType, false)) continue;
                        if (names.Add(f.Name)) members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                FieldInfo field = (FieldInfo)member;
                property.Readable = true;
                property.Writable = true;
                property.ValueProvider = new NoNullValueProvider(property.ValueProvider, field.FieldType, field.DeclaringType);
                return property;
            }

            private static bool IsList(Type t)
            {
                return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            }

            private static bool IsSerializableType(Type t, bool inCollection)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                if (t.IsArray) return !inCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), true);
                if (IsList(t)) return !inCollection && IsSerializableType(t.GetGenericArguments()[0], true);
                if (t.IsAbstract || t.IsInterface || t.IsPointer || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
                if (typeof(IEnumerable).IsAssignableFrom(t)) return false; // dictionaries and other collections
                return t.IsDefined(typeof(SerializableAttribute), false);
            }
        }

        // As JsonUtility writes them, a null string is "", a null array or list is empty, a null serializable class has its defaults.
        private sealed class NoNullValueProvider : IValueProvider
        {
            private readonly IValueProvider m_Inner;
            private readonly Type m_Type;
            private readonly Type m_Owner;

            public NoNullValueProvider(IValueProvider inner, Type type, Type owner)
            {
                m_Inner = inner;
                m_Type = type;
                m_Owner = owner;
            }

            public object GetValue(object target)
            {
                object value = m_Inner.GetValue(target);
                if (value != null) return value;
                if (m_Type == typeof(string)) return "";
                if (m_Type.IsArray) return Array.CreateInstance(m_Type.GetElementType(), 0);
                if (m_Type.IsClass && m_Type != m_Owner) return FieldsOnlyResolver.Create(m_Type);
                return null;
            }

            public void SetValue(object target, object value) { m_Inner.SetValue(target, value); }
        }
    }
}
