/*
 * Converts objects to JSON and back; Deserialize returns ErrorOr, so callers check for errors.
 */
using ErrorOr;

namespace LanriNor.Mobile.Client.Application.Serialization;

public interface IJsonSerialization
{
   string Serialize<T>(T obj);
   string Serialize(object obj, Type inputType);
   ErrorOr<T> Deserialize<T>(string json);
}
