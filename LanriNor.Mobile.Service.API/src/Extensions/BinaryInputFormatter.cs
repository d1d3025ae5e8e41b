using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Net.Http.Headers;
using System;
using System.IO;
using System.Threading.Tasks;

namespace LanriNor.Mobile.Service.API.Extensions;

/// <summary>
/// Represents a binary input formatter.
/// </summary>
public class BinaryInputFormatter : InputFormatter
{
    // Define constants
    private const int BUFFER_LENGTH = 16384; // 16 KB

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryInputFormatter"/> class.
    /// </summary>
    public BinaryInputFormatter()
    {
        // Add supported media types
        SupportedMediaTypes.Add(MediaTypeHeaderValue.Parse("application/octet-stream"));
    }

    /// <summary>
    /// Reads the request body and converts it into a byte array.
    /// </summary>
    /// <param name="context">The input formatter context.</param>
    /// <returns>An <see cref="InputFormatterResult"/> representing the result of the read operation.</returns>
    public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context)
    {
        // Get the HTTP request from the context
        var httpRequest = context.HttpContext.Request;

        // Create a memory stream to store the request body
        using var ms = new MemoryStream(!httpRequest.ContentLength.HasValue
            ? BUFFER_LENGTH : (int)Math.Min(httpRequest.ContentLength.Value, BUFFER_LENGTH));

        // Copy the request body to the memory stream
        await httpRequest.Body.CopyToAsync(ms);

        // Return the success result with the byte array
        return await InputFormatterResult.SuccessAsync(ms.ToArray());
    }

    /// <summary>
    /// Checks whether the formatter can read the specified type.
    /// </summary>
    /// <param name="type">The type to check.</param>
    /// <returns><c>true</c> if the formatter can read the specified type; otherwise, <c>false</c>.</returns>
    protected override bool CanReadType(Type type) => type == typeof(byte[]);
}
