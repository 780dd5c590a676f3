// Stand-in for Unity's PlayerPrefs: a key-value store in memory, written to a text file on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> store;

        /// <summary>The file named by PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
        public static string path
        {
            get { var p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p; }
        }

        /// <summary>The store, loaded from the file at first use. Each line is a tab-separated key, kind (i, f, s) and escaped value.</summary>
        static Dictionary<string, string> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length == 3) store[Unescape(parts[0])] = parts[1] + Unescape(parts[2]);
                    }
                return store;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static string Get(string key, char kind) { return Store.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(1) : null; }

        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetInt(string key, int value) { Store[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Store[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetString(string key, string value) { Store[key] = "s" + (value ?? ""); }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteAll() { Store.Clear(); }

        /// <summary>Writes the store to the file.</summary>
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Store) lines.Add(Escape(kv.Key) + "\t" + kv.Value[0] + "\t" + Escape(kv.Value.Substring(1)));
            lines.Sort(StringComparer.Ordinal);
            File.WriteAllLines(path, lines);
        }

        /// <summary>Every key with its value as text, for the player's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All()
        {
            foreach (var kv in Store) yield return new KeyValuePair<string, string>(kv.Key, kv.Value.Substring(1));
        }
    }
}
