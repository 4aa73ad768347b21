// Stand-in for Unity's engine (not rebuilt): PlayerPrefs kept in memory and in <persistentDataPath>/prefs.txt.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, KeyValuePair<char, string>> values = new Dictionary<string, KeyValuePair<char, string>>();
        static readonly List<string> order = new List<string>();
        /// <summary>
        /// Unity keeps prefs in a platform store, such as the Windows registry, rather than in a
        /// file under persistentDataPath.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        internal static void Load()
        {
            values.Clear(); order.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3 || p[1].Length != 1) continue;
                Put(Unescape(p[0]), p[1][0], Unescape(p[2]));
            }
        }

        static void Put(string key, char type, string v)
        {
            if (!values.ContainsKey(key)) order.Add(key);
            values[key] = new KeyValuePair<char, string>(type, v);
        }

        /// <summary>
        /// Writes the file on every change, whereas Unity writes prefs only on Save or when the
        /// application quits.
        /// </summary>
        static void Set(string key, char type, string v) { Put(key, type, v); Save(); }

        static string Get(string key, char type)
        {
            KeyValuePair<char, string> e;
            return values.TryGetValue(key, out e) && e.Key == type ? e.Value : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key, float defaultValue) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (values.Remove(key)) { order.Remove(key); Save(); } }
        public static void DeleteAll() { values.Clear(); order.Clear(); Save(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var k in order)
            {
                var e = values[k];
                sb.Append(Escape(k)).Append('\t').Append(e.Key).Append('\t').Append(Escape(e.Value)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
