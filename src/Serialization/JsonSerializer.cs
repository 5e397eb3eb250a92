/*
 * Implements ISerializer by passing calls straight to Newtonsoft's JsonConvert with its default
 * settings.
 */
using Mosaic.Persist.Runtime.Serialization.Abstractions;
using Newtonsoft.Json;

namespace Mosaic.Persist.Runtime.Serialization
{
    public class JsonSerializer : ISerializer
    {
        public string Serialize<T>(T data) => JsonConvert.SerializeObject(data);
        public T Deserialize<T>(string serializedData) => JsonConvert.DeserializeObject<T>(serializedData);
    }
}
