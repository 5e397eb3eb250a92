/*
 * Keeps string-keyed values in an in-memory dictionary that is loaded from a ".dat" file when the
 * handler is built and rewritten as a whole with BinaryFormatter after every SetValue, Delete and
 * Clear. A value whose runtime type survives a trial binary write is stored as is. Any other value
 * is wrapped as JSON text in SerializedJson, and GetValue turns it back into T. A missing file
 * starts an empty store, an unreadable file is replaced by an empty one, and save errors are
 * logged rather than thrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Mosaic.Persist.Runtime.Handlers.Abstractions;
using UnityEngine;
using Newtonsoft.Json;

namespace Mosaic.Persist.Runtime.Handlers
{
    public class BinaryDataHandler : IPersistentDataHandler
    {
        private readonly string _filePath;
        /// <summary>
        /// The suffix is added to the given path, so "saves/player" becomes "saves/player.dat".
        /// </summary>
        public string FullPath => _filePath + ".dat";

        /// <summary>
        /// LoadFromFile may replace this dictionary outright, and Save writes all of it on each
        /// call.
        /// </summary>
        private Dictionary<string, object> _data = new();

        public BinaryDataHandler(string filePath)
        {
            _filePath = filePath;
            // Loading here means the first GetValue already sees values persisted earlier.
            LoadFromFile();
        }

        public T GetValue<T>(string key, T defaultValue = default)
        {
            if (_data.TryGetValue(key, out var val))
            {
                // JSON-wrapped entries are decoded into the requested T, so a bad payload or a
                // mismatched T yields defaultValue instead of throwing.
                if (val is SerializedJson json)
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<T>(json.JsonData);
                    }
                    catch (JsonException)
                    {
                        return defaultValue;
                    }
                }
                // Örneğin depolanan type ile T uyumlu ise cast:
                if (val is T t)
                {
                    return t;
                }
            }
            return defaultValue;
        }

        public void SetValue<T>(string key, T value)
        {
            // A null value removes the key, so a later GetValue returns the default. A
            // non-nullable value type never takes this branch.
            if (value == null)
            {
                Delete(key);
                return;
            }

            if (IsBinarySerializable(value))
            {
                // Eğer T binary serializable ise direkt sakla
                _data[key] = value;
            }
            else
            {
                // Eğer değilse JSON string olarak sakla
                _data[key] = new SerializedJson(JsonConvert.SerializeObject(value));
            }
            // Every set writes the whole file, so many calls in a row mean many full writes.
            Save();
        }

        public void Save()
        {
            try
            {
                // FileMode.Create truncates any existing file, so the saved dictionary replaces
                // the earlier contents.
                using var stream = new FileStream(FullPath, FileMode.Create, FileAccess.Write);
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, _data);
            }
            catch (Exception ex)
            {
                Debug.LogError($"Failed to save binary data: {ex}");
            }
        }

        public void Delete(string key)
        {
            // Removing a key that is not present changes nothing, but the file is still rewritten.
            _data.Remove(key);
            Save();
        }

        public void Clear()
        {
            _data.Clear();
            Save();
        }

        private void LoadFromFile()
        {
            // Without a file, the dictionary stays empty and nothing is written until the first
            // change.
            if (!File.Exists(FullPath)) return;

            try
            {
                using var stream = new FileStream(FullPath, FileMode.Open, FileAccess.Read);
                var formatter = new BinaryFormatter();
                // If the stored root is not this dictionary type, the cast throws and the catch
                // below resets the store.
                _data = (Dictionary<string, object>)formatter.Deserialize(stream);
            }
            catch (Exception ex)
            {
                Debug.LogWarning($"Failed to load binary data: {ex}, creating new file...");
                _data = new Dictionary<string, object>();
                // This overwrites the unreadable file with an empty dictionary, so its old
                // contents are lost.
                Save(); // Bozuk dosyayı yeniden oluştur
            }
        }

        private bool IsBinarySerializable<T>(T obj)
        {
            // Null ise
            if (obj == null) return false;

            Type type = obj.GetType();
            // Eğer tipin [Serializable] attribute'u varsa veya primitive type ise
            if (!(type.IsSerializable || type.GetCustomAttributes(typeof(SerializableAttribute), false).Length > 0)) return false;

            // İçindeki elemanlar ve alanlar da serileştirilebilmeli (ör. [Serializable] olmayan sınıfların listesi)
            try
            {
                // The output goes to Stream.Null and is thrown away. Only whether serialization
                // throws matters here, and it costs a full serialization on each SetValue.
                new BinaryFormatter().Serialize(Stream.Null, obj);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The wrapper must itself be serializable, or saving a dictionary that holds it would
        /// fail.
        /// </summary>
        [Serializable]
        private class SerializedJson
        {
            public string JsonData;
            public SerializedJson(string jsonData) => JsonData = jsonData;
        }
    }
}
