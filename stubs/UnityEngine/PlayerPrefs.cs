// Stand-in for Unity's PlayerPrefs: in memory, written through to a text file once the host names one.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are int, float or string.
        private static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        private static string sPath;

        // Loads the store from path (one entry a line: type tag i/f/s, key, value, tab-separated and escaped)
        // and from then on writes the whole store there on each change.
        internal static void UseFile(string path)
        {
            sValues.Clear();
            sPath = path;
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i": sValues[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case "f": sValues[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                    case "s": sValues[key] = text; break;
                }
            }
        }

        internal static void ResetAll()
        {
            sValues.Clear();
            sPath = null;
        }

        public static bool HasKey(string key)
        {
            return sValues.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return sValues.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return sValues.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        private static void Write()
        {
            if (sPath == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in sValues)
            {
                string tag = e.Value is int ? "i" : (e.Value is float ? "f" : "s");
                string text = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                sb.Append(tag).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(sPath, sb.ToString());
        }

        private static void Set(string key, object value)
        {
            sValues[key] = value;
            Write();
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    c = n == 't' ? '\t' : (n == 'n' ? '\n' : (n == 'r' ? '\r' : n));
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
