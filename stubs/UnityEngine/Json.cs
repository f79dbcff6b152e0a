// Stand-in for Unity's JsonUtility: Unity's format on System.Text.Json (serialized fields only, structs as objects, enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
            // This stub accepts a top-level JSON array or a bare value when T is an array, list or
            // primitive, whereas Unity throws an ArgumentException unless the JSON text is an
            // object.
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

        static object New(Type t) => t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);

        static void Write(Utf8JsonWriter w, object v, Type t)
        {
            var e = Cloner.Element(t);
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
                // A collection passed straight to ToJson reaches this branch and comes out as a
                // JSON array, whereas Unity writes "{}" for a top-level array or list.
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
                foreach (var f in Cloner.SerializedFields(t, false))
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
            var e = Cloner.Element(t);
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
                foreach (var f in Cloner.SerializedFields(t, false))
                {
                    var old = f.GetValue(obj);
                    f.SetValue(obj, j.TryGetProperty(f.Name, out var v) ? Read(v, f.FieldType, old) : old ?? Read(Empty, f.FieldType, null));
                }
            }
            return obj;
        }
    }
}
