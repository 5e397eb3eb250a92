// Unity motorunun PlayerPrefs sınıfı yerine geçen basit taklit: değerler çalışma klasöründeki bir dosyada kalır.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FilePath = "PlayerPrefs.json";

        private static readonly Dictionary<string, string> _prefs = File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => _prefs.ContainsKey(key);
        public static string GetString(string key) => _prefs.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => _prefs[key] = value;
        public static void DeleteKey(string key) => _prefs.Remove(key);
        public static void DeleteAll() => _prefs.Clear();
        /// <summary>
        /// Only this call writes the file; Unity also saves preferences when the application quits,
        /// which this stub does not.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(_prefs));
    }
}
