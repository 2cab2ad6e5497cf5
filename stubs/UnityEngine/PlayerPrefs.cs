// Stand-in for Unity's PlayerPrefs (no Unity here): a JSON file <persistentDataPath>/PlayerPrefs.json, read lazily and written after every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store data;
        static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Store D => data ??= File.Exists(File_) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(File_)) : new Store();
        internal static void Reset() => data = null;

        public static int GetInt(string key, int defaultValue = 0) => D.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => D.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Remove(key); D.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); D.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); D.strings[key] = value; Save(); }
        static void Remove(string key) { D.ints.Remove(key); D.floats.Remove(key); D.strings.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(D, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
