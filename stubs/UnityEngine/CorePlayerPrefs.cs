// Stand-in for Unity's PlayerPrefs: int, float and string values by key, kept in a text file
// (EngineHost.PrefsPath) that is read lazily and written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private struct Entry
        {
            public char type;
            public string value;
        }

        private static Dictionary<string, Entry> s_values;

        internal static string s_path = "PlayerPrefs.txt";

        internal static void SetPath(string path)
        {
            s_path = path;
            s_values = null;
        }

        /// <summary>
        /// Unity's PlayerPrefs has no Reload member; this one drops all cached values and rereads
        /// the text file.
        /// </summary>
        public static void Reload()
        {
            s_values = new Dictionary<string, Entry>();
            if (!File.Exists(s_path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(s_path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[1].Length != 1)
                {
                    continue;
                }
                Entry e;
                e.type = parts[1][0];
                e.value = Unescape(parts[2]);
                s_values[Unescape(parts[0])] = e;
            }
        }

        private static Dictionary<string, Entry> Values
        {
            get
            {
                if (s_values == null)
                {
                    Reload();
                }
                return s_values;
            }
        }

        private static void Set(string key, char type, string value)
        {
            Entry e;
            e.type = type;
            e.value = value;
            Values[key] = e;
            // Each change is written to the file at once here, while Unity keeps changes in memory
            // and writes them on Save or when the application quits.
            Save();
        }

        private static bool TryGet(string key, char type, out string value)
        {
            Entry e;
            if (key != null && Values.TryGetValue(key, out e) && e.type == type)
            {
                value = e.value;
                return true;
            }
            value = null;
            return false;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            return TryGet(key, 'i', out s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string s;
            return TryGet(key, 'f', out s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value ?? "");
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return TryGet(key, 's', out s) ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return key != null && Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (key != null && Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Entry> kv in Values)
            {
                sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
            }
            File.WriteAllText(s_path, sb.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    char n = s[i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
