// Stand-in for Unity's PlayerPrefs, the device's storage: it keeps its keys in the process's memory, so
// they outlive a restart of the game (a scene built again) inside one run of the example.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> Keys = new Dictionary<string, object>();

        public static int GetInt(string key) => Keys.TryGetValue(key, out var v) ? (int)v : 0;

        public static void SetInt(string key, int value) => Keys[key] = value;

        public static string GetString(string key) => Keys.TryGetValue(key, out var v) ? (string)v : "";

        public static void SetString(string key, string value) => Keys[key] = value;

        public static void DeleteAll() => Keys.Clear();
    }
}
