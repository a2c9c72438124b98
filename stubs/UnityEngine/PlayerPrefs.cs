// Stand-in for UnityEngine.PlayerPrefs: typed key/values kept in a file under persistentDataPath, written at each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> sValues;
        static string sLoadedFrom;

        /// <summary>
        /// Unity keeps these values in a per-platform store, such as the Windows registry, not in a
        /// file under persistentDataPath.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // Each line: type char, tab, escaped key, tab, escaped value.
        static Dictionary<string, object> Values
        {
            get
            {
                if (sValues != null && sLoadedFrom == FilePath)
                    return sValues;
                sValues = new Dictionary<string, object>();
                sLoadedFrom = FilePath;
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3)
                            continue;
                        string key = Uri.UnescapeDataString(p[1]);
                        string val = Uri.UnescapeDataString(p[2]);
                        if (p[0] == "i") sValues[key] = int.Parse(val, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") sValues[key] = float.Parse(val, CultureInfo.InvariantCulture);
                        else sValues[key] = val;
                    }
                }
                return sValues;
            }
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(val));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, lines);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // This stub rewrites the whole file at every change; Unity holds changes in memory and
            // writes them on quit or on a call to its public Save.
            Save();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : "";
        }
    }
}
