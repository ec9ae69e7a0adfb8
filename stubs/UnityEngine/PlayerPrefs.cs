// Stand-in for the Unity engine's PlayerPrefs: kept in Engine.DataPath/playerprefs.json (own code, written from the game's calls).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Engine.DataPath, "playerprefs.json"); } }

        internal static void Reset() { values = null; loadedFrom = null; }

        // Read on first use in a session (or when the data folder changes), so two runs share the file.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == Engine.DataPath) return values;
                loadedFrom = Engine.DataPath;
                values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
                return values;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
    }
}
