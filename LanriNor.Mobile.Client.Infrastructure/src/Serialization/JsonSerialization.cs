using ErrorOr;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using LanriNor.Mobile.Client.Application.Serialization;

namespace LanriNor.Mobile.Client.Infrastructure.Serialization;

internal class JsonSerialization : IJsonSerialization
{
    /// <summary>
    /// JSON serialization options configured for proper Unicode/Polish character handling.
    /// DefaultIgnoreCondition: WhenWritingNull - Don't send null values in JSON
    /// Encoder: JavaScriptEncoder.Create(UnicodeRanges.All) - Don't escape Unicode characters (preserves Polish characters)
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = new()
    {
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
        // Force UnicodeRanges.All to prevent escaping of any characters including Polish characters
        // This is critical for proper data transmission of Polish text
        Encoder = JavaScriptEncoder.Create([UnicodeRanges.All]),
    };

    public ErrorOr<T> Deserialize<T>(string json)
    {
        try
        {
            // JSON text "null" deserializes to a null result without throwing, which is then
            // returned as a success value.
            return JsonSerializer.Deserialize<T>(json, JsonSerializerOptions);
        }
        catch (Exception deserializeException)
        {
            // Any failure, including malformed JSON or a null input string, becomes a Failure
            // error holding only the exception message.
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
