/*
 * A contract for turning values of any type into strings and back.
 */
namespace Mosaic.Persist.Runtime.Serialization.Abstractions
{
    public interface ISerializer
    {
        string Serialize<T>(T data);
        T Deserialize<T>(string serializedData);
    }
}
