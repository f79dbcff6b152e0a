// Stand-in for Unity's JsonUtility: Unity's format on System.Text.Json (serialized fields only, structs as objects, enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonElement Empty = JsonDocument.Parse("{}").RootElement;

        public static T FromJson<T>(string json)
        {
            using var doc = JsonDocument.Parse(json);
            return (T)Read(doc.RootElement, typeof(T), New(typeof(T)));
        }

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4 }))
            {
                Write(w, obj, obj.GetType());
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        // Public and [SerializeField] instance fields, base classes first; the engine's own base classes hold none.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t.Assembly != typeof(object).Assembly && !(typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && Supported(f.FieldType));
        }

        static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Supported(Type t)
        {
            var e = Element(t);
            if (e != null)
            {
                return Element(e) == null && Supported(e);
            }
            return t.IsValueType || t == typeof(string) || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t);
        }

        static object New(Type t) => t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);

        static void Write(Utf8JsonWriter w, object v, Type t)
        {
            var e = Element(t);
            switch (v)
            {
                case bool b:
                    w.WriteBooleanValue(b);
                    return;
                case Enum:
                    w.WriteNumberValue(Convert.ToInt64(v));
                    return;
                case float f:
                    w.WriteNumberValue(f);
                    return;
                case double d:
                    w.WriteNumberValue(d);
                    return;
                case string s:
                    w.WriteStringValue(s);
                    return;
            }
            if (t.IsPrimitive)
            {
                w.WriteNumberValue(Convert.ToDecimal(v));
            }
            else if (t == typeof(string))
            {
                w.WriteStringValue("");
            }
            else if (e != null)
            {
                w.WriteStartArray();
                foreach (var item in (IEnumerable)v ?? Array.Empty<object>())
                {
                    Write(w, item ?? New(e), e);
                }
                w.WriteEndArray();
            }
            else
            {
                v ??= New(t);
                w.WriteStartObject();
                foreach (var f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(v), f.FieldType);
                }
                w.WriteEndObject();
            }
        }

        // A key missing from the JSON keeps the field's current value; serialized lists and classes are never left null.
        static object Read(JsonElement j, Type t, object current)
        {
            var e = Element(t);
            if (t == typeof(string))
            {
                return j.ValueKind == JsonValueKind.String ? j.GetString() : null;
            }
            if (t == typeof(bool))
            {
                return j.GetBoolean();
            }
            if (t.IsEnum)
            {
                return Enum.ToObject(t, j.GetInt64());
            }
            if (t.IsPrimitive)
            {
                return t == typeof(float) || t == typeof(double) ? Convert.ChangeType(j.GetDouble(), t) : Convert.ChangeType(j.GetDecimal(), t);
            }
            if (e != null)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                if (j.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in j.EnumerateArray())
                    {
                        list.Add(Read(item, e, null));
                    }
                }
                if (!t.IsArray)
                {
                    return list;
                }
                var array = Array.CreateInstance(e, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            var obj = current ?? New(t);
            if (j.ValueKind == JsonValueKind.Object)
            {
                foreach (var f in Fields(t))
                {
                    var old = f.GetValue(obj);
                    f.SetValue(obj, j.TryGetProperty(f.Name, out var v) ? Read(v, f.FieldType, old) : old ?? Read(Empty, f.FieldType, null));
                }
            }
            return obj;
        }
    }
}
