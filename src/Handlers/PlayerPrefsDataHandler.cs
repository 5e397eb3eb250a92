/*
 * Keeps each value in Unity PlayerPrefs as a JSON string under its key and turns it back with the
 * same serializer on read. Save, Delete and Clear pass straight through to PlayerPrefs.
 */
using Mosaic.Persist.Runtime.Handlers.Abstractions;
using Mosaic.Persist.Runtime.Serialization;
using Mosaic.Persist.Runtime.Serialization.Abstractions;
using UnityEngine;

namespace Mosaic.Persist.Runtime.Handlers
{
    public class PlayerPrefsDataHandler : IPersistentDataHandler
    {
        // PlayerPrefs yalnızca string tutar, değerler JSON olarak saklanır
        private readonly ISerializer _serializer = new JsonSerializer();

        public T GetValue<T>(string key, T defaultValue = default) =>
            PlayerPrefs.HasKey(key) ? _serializer.Deserialize<T>(PlayerPrefs.GetString(key)) : defaultValue;

        public void SetValue<T>(string key, T value)
        {
            // A null value removes the key instead of storing it, so a later GetValue returns the
            // caller's default.
            if (value == null)
            {
                Delete(key);
                return;
            }
            PlayerPrefs.SetString(key, _serializer.Serialize(value));
        }

        public void Save() => PlayerPrefs.Save();
        public void Delete(string key) => PlayerPrefs.DeleteKey(key);
        public void Clear() => PlayerPrefs.DeleteAll();
    }
}
