// Stand-in of the Unity engine (not Unity): JsonUtility over System.Text.Json, public and [SerializeField] fields.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = Make(false);
        static readonly JsonSerializerOptions pretty = Make(true);

        static JsonSerializerOptions Make(bool indented)
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(FieldsOnly);
            return new JsonSerializerOptions
            {
                TypeInfoResolver = resolver,
                WriteIndented = indented,
                NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
                AllowTrailingCommas = true,
            };
        }

        /// <summary>As Unity: the public and [SerializeField] instance fields, no properties, no engine object references.</summary>
        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    if (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    FieldInfo field = f;
                    p.Get = o => field.GetValue(o);
                    p.Set = (o, v) => field.SetValue(o, v);
                    info.Properties.Add(p);
                }
            }
        }

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // No type check here: Unity's FromJson refuses MonoBehaviour and ScriptableObject
            // types, which it fills only through FromJsonOverwrite.
            return JsonSerializer.Deserialize(json, type, options);
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            object fresh = FromJson(json, target.GetType());
            if (fresh == null) return;
            using (JsonDocument doc = JsonDocument.Parse(json))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null) f.SetValue(target, f.GetValue(fresh));
                }
        }
    }
}
