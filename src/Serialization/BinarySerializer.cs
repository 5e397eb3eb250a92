/*
 * Serializes any value with BinaryFormatter into a memory buffer and returns it as Base64 text.
 * Deserializing decodes the Base64 and casts the object read back to T. Bad Base64 throws
 * FormatException, and a type mismatch throws InvalidCastException.
 */
using System;
using Mosaic.Persist.Runtime.Serialization.Abstractions;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Mosaic.Persist.Runtime.Serialization
{
    public class BinarySerializer : ISerializer
    {
        public string Serialize<T>(T data)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, data);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public T Deserialize<T>(string serializedData)
        {
            var bytes = Convert.FromBase64String(serializedData);
            using (var ms = new MemoryStream(bytes))
            {
                var formatter = new BinaryFormatter();
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
