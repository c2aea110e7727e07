// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory for the run of the program.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}
