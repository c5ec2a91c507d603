// Stand-in for Unity's PlayerPrefs: in memory, written through to a JSON file once the host names one.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The saved values by type; a key is in one of them at most.</summary>
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store sStore = new Store();
        private static string sPath;

        // Loads the store from path and from then on writes it there on each change.
        internal static void UseFile(string path)
        {
            sPath = path;
            sStore = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        internal static void ResetAll()
        {
            sStore = new Store();
            sPath = null;
        }

        public static bool HasKey(string key)
        {
            return sStore.Ints.ContainsKey(key) || sStore.Floats.ContainsKey(key) || sStore.Strings.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return sStore.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return sStore.Floats.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return sStore.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(sStore.Ints, key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(sStore.Floats, key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(sStore.Strings, key, value);
        }

        private static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            sStore.Ints.Remove(key);
            sStore.Floats.Remove(key);
            sStore.Strings.Remove(key);
            values[key] = value;
            // Unity writes prefs to disk on Save or when the application quits; this stub rewrites
            // the whole file on every set once a file has been named.
            if (sPath != null)
            {
                File.WriteAllText(sPath, JsonSerializer.Serialize(sStore));
            }
        }
    }
}
