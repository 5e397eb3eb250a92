/*
 * A static facade that forwards get, set, save, delete and clear to one shared handler, which the
 * static constructor creates as a PlayerPrefsDataHandler.
 */
using Mosaic.Persist.Runtime.Handlers;
using Mosaic.Persist.Runtime.Handlers.Abstractions;

namespace Mosaic.Persist.Runtime
{
    public static class Persist
    {
        public static IPersistentDataHandler Handler { get; private set; }
        
        static Persist() => Handler = new PlayerPrefsDataHandler();

        public static T GetValue<T>(string key, T defaultValue = default) => Handler.GetValue(key, defaultValue);
        public static void SetValue<T>(string key, T value) => Handler.SetValue(key, value);
        public static void Save() => Handler.Save();
        public static void Delete(string key) => Handler.Delete(key);
        public static void Clear() => Handler.Clear();
    }
}
