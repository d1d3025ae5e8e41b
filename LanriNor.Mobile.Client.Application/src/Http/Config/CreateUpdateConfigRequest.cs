/*
 * Carries arbitrary config data as a JSON string, serialized once in the constructor, so only the
 * string is kept.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;

namespace LanriNor.Mobile.Client.Application.Http.Config;

public record CreateUpdateConfigRequest
{
	/// <summary>
	/// Null properties are dropped, and all Unicode ranges are allowed, so non-ASCII letters stay
	/// unescaped.
	/// </summary>
	private static readonly JsonSerializerOptions JsonSerializerOptions = new()
	{
		DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
		Encoder = JavaScriptEncoder.Create(UnicodeRanges.All)
	};

	public CreateUpdateConfigRequest(object? data)
	{
		// A null input stays null rather than becoming the text "null".
		Data = data is null ? null
			: JsonSerializer.Serialize(data, JsonSerializerOptions);
	}

	public string? Data { get; private set; }
}
