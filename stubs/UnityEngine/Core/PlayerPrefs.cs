// Stands in for UnityEngine.PlayerPrefs: kept in PlayerPrefs.json in Application.persistentDataPath.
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
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Store store = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();

        public static int GetInt(string key, int defaultValue = 0) => store.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => store.strings.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Every set and delete rewrites the file; Unity only promises to write on Save or when the
        /// player quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; Save(); }
        public static bool HasKey(string key) => store.ints.ContainsKey(key) || store.strings.ContainsKey(key);
        public static void DeleteKey(string key) { Remove(key); Save(); }
        static void Remove(string key) { store.ints.Remove(key); store.strings.Remove(key); }
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }
}
