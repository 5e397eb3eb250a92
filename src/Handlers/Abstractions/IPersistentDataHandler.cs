/*
 * Key-value store contract: typed reads falling back to a default, writes, deletes, clearing and
 * explicit saving.
 */
namespace Mosaic.Persist.Runtime.Handlers.Abstractions
{
    public interface IPersistentDataHandler
    {
        T GetValue<T>(string key, T defaultValue = default);
        void SetValue<T>(string key, T value);
        void Save();
        void Delete(string key);
        void Clear();
    }
}
