using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Wraps a list in an object with a single Items field, because JsonUtility only handles objects at
/// the top level, so the JSON reads {"Items":[...]}.
/// </summary>
public static class JsonHelper
{
    public static List<T> FromJson<T>(string json)
    {
        var wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(List<T> array)
    {
        var wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(List<T> array, bool prettyPrint)
    {
        var wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        /// <summary>
        /// This field name is the JSON key, so renaming it changes the format.
        /// </summary>
        public List<T> Items;
    }
}
