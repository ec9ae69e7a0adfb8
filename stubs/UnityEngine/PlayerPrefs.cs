// Stand-in for the Unity engine's PlayerPrefs: kept in Engine.DataPath/playerprefs.json (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Engine.DataPath, "playerprefs.json"); } }

        internal static void Reset() { values = null; loadedFrom = null; }

        // Read on first use in a session (or when the data folder changes), so two runs share the file.
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == Engine.DataPath) return values;
                values = new Dictionary<string, object>();
                loadedFrom = Engine.DataPath;
                if (File.Exists(FilePath))
                    foreach (KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(FilePath)))
                    {
                        JTokenType t = p.Value.Type;
                        if (t == JTokenType.Integer) values[p.Key] = p.Value.Value<int>();
                        else if (t == JTokenType.Float) values[p.Key] = p.Value.Value<float>();
                        else values[p.Key] = p.Value.Value<string>();
                    }
                return values;
            }
        }

        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
