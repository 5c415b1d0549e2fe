// Stand-in for Unity's PlayerPrefs: string keys kept in PlayerPrefs.txt (one Base64 key and value a line), in $BUILDINGS_PREFS_DIR.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get
            {
                string l_sDir = Environment.GetEnvironmentVariable("BUILDINGS_PREFS_DIR");
                if (string.IsNullOrEmpty(l_sDir)) l_sDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Buildings");
                return Path.Combine(l_sDir, "PlayerPrefs.txt");
            }
        }

        static string Encode(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        static string Decode(string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s));

        static Dictionary<string, string> Read()
        {
            string l_sPath = FilePath;
            if (!File.Exists(l_sPath)) return new Dictionary<string, string>();
            return File.ReadAllLines(l_sPath).Select(l => l.Split(' ')).Where(p => p.Length == 2).ToDictionary(p => Decode(p[0]), p => Decode(p[1]));
        }

        static void Write(Dictionary<string, string> prefs)
        {
            string l_sPath = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(l_sPath));
            File.WriteAllLines(l_sPath, prefs.Select(p => Encode(p.Key) + " " + Encode(p.Value)));
        }

        /// <summary>
        /// Every call here reads the whole file again, and SetString and DeleteKey rewrite it at
        /// once. Unity keeps the prefs in memory and writes them to disk on Save or when the
        /// application quits.
        /// </summary>
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Read().TryGetValue(key, out var l_sValue) ? l_sValue : defaultValue;
        public static void SetString(string key, string value) { var l_oPrefs = Read(); l_oPrefs[key] = value ?? ""; Write(l_oPrefs); }
        public static void DeleteKey(string key) { var l_oPrefs = Read(); if (l_oPrefs.Remove(key)) Write(l_oPrefs); }
    }
}
