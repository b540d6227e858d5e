/*
 * Stand-in for Unity's PlayerPrefs and JsonUtility (not Unity itself). PlayerPrefs keeps its keys in
 * one JSON file, written on every change; its path comes from the PLAYERPREFS_PATH environment
 * variable, else playerprefs.json in the working folder. JsonUtility writes and reads the public
 * fields of an object through Newtonsoft.Json, as Unity's serialiser does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> keys;

        public static string FilePath
        {
            get { return path ?? (path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json"); }
            set { path = value; keys = null; }
        }

        static Dictionary<string, object> Keys
        {
            get
            {
                if (keys == null)
                {
                    keys = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
                }
                return keys;
            }
        }

        static void Set(string key, object value)
        {
            Keys[key] = value;
            // Every change rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save or a normal quit.
            Save();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Keys)); }
        public static bool HasKey(string key) { return Keys.ContainsKey(key); }
        public static void DeleteKey(string key) { Keys.Remove(key); Save(); }
        public static void DeleteAll() { Keys.Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Keys.TryGetValue(key, out var v) && !(v is string) ? Convert.ToInt32(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Keys.TryGetValue(key, out var v) && !(v is string) ? Convert.ToSingle(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Keys.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }

    public static class JsonUtility
    {
        class PublicFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                // Only public fields are written here; Unity's JsonUtility also writes private
                // fields marked SerializeField.
                return new List<MemberInfo>(t.GetFields(BindingFlags.Instance | BindingFlags.Public));
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new PublicFields(), ObjectCreationHandling = ObjectCreationHandling.Replace };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
        public static void FromJsonOverwrite(string json, object obj) { JsonConvert.PopulateObject(json, obj, settings); }
    }
}
