/*
 * Wraps System.Text.Json behind IJsonSerialization with one shared options instance. Nulls are
 * left out when writing, and non-ASCII text is not escaped. Failed deserialization comes back as
 * an ErrorOr failure instead of an exception.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using LanriNor.Mobile.Service.Application.Serialization;

namespace LanriNor.Mobile.Service.Infrastructure.Serialization;

internal class JsonSerialization : IJsonSerialization
{
    /// <summary>
    /// Kept static because JsonSerializerOptions caches type metadata after first use; creating a
    /// new instance for each call would rebuild that cache.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = new()
    {
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
        Encoder = JavaScriptEncoder.Create([UnicodeRanges.All]),
    };

    public ErrorOr<T> Deserialize<T>(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<T>(json, JsonSerializerOptions);
        }
        catch (Exception deserializeException)
        {
            // Any exception, such as malformed JSON or a type mismatch, becomes Error.Failure
            // carrying the exception message; Serialize has no such catch and throws.
            return Error.Failure(description: deserializeException.Message);
        }
    }

    public string Serialize<T>(T obj)
    {
        return JsonSerializer.Serialize(obj, JsonSerializerOptions);
    }

    public string Serialize(object obj, Type inputType)
    {
        return JsonSerializer.Serialize(obj, inputType, JsonSerializerOptions);
    }
}
