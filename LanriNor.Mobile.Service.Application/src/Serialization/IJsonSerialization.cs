/*
 * Converts objects to and from JSON text; serializing returns a string directly, while
 * deserializing reports failure through ErrorOr.
 */
using ErrorOr;

namespace LanriNor.Mobile.Service.Application.Serialization;

public interface IJsonSerialization
{
    string Serialize<T>(T obj);

    string Serialize(object obj, Type inputType);

    ErrorOr<T> Deserialize<T>(string json);
}
