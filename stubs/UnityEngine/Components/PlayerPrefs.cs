// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not rebuilt): kept in memory, loaded on first use from
// PlayerPrefs.txt in Application.persistentDataPath and written back by Save (one key a line: type, key, value; escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Path;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // (Re)loaded when first used, or when persistentDataPath now points somewhere else (tests switch folders).
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values != null && s_Path == path) return s_Values;
                s_Values = new Dictionary<string, object>();
                s_Path = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        string key = Unescape(f[1]), val = Unescape(f[2]);
                        int i; float x;
                        if (f[0] == "int" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_Values[key] = i;
                        else if (f[0] == "float" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) s_Values[key] = x;
                        else if (f[0] == "string") s_Values[key] = val;
                    }
                return s_Values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }
        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }

        static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Only this method writes the file, and it replaces the file by way of a temporary file.
        /// Unity also writes its preferences on its own when the application quits.
        /// </summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            string tmp = s_Path + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, s_Path, true);
        }
    }
}
