using Flurl;
using LanriNor.Mobile.Client.Application.Http.Cnc;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

/// <summary>
/// Provides extension methods for manipulating and building URLs related to CNC API requests.
/// </summary>
/// <remarks>These extension methods are intended for internal use within the LanriNor.Mobile.Client.Infrastructure
/// assembly. They simplify the process of appending CNC-specific query parameters to a Url instance, enabling
/// fluent and readable URL construction for CNC API endpoints.</remarks>
internal static class CncApiExtensions
{
    /// <summary>
    /// Appends query parameters for CNC folder requests to the specified URL.
    /// </summary>
    /// <remarks>Each property value is included as a query parameter only if it is not null or empty.
    /// Multiple folder IDs are each added as separate JobIds parameters.</remarks>
    /// <param name="url">The URL to which the CNC folder request query parameters will be appended.</param>
    /// <param name="folderRequest">An object containing the query parameters to include. If <paramref name="folderRequest"/> is <see
    /// langword="null"/>, the original URL is returned unchanged.</param>
    /// <returns>The URL with the specified query parameters appended, or the original URL if <paramref
    /// name="folderRequest"/> is <see langword="null"/>.</returns>
    internal static Url AppendNCFolderUriString(this Url url, NcFolderRequest folderRequest)
    {
        // A null request leaves the URL untouched instead of throwing.
        if (folderRequest == null)
        {
            return url;
        }

        if (folderRequest.RCState.HasValue)
        {
            // NullValueHandling.Remove makes Flurl drop the parameter rather than write an empty
            // value.
            url = url.AppendQueryParam("RCState", folderRequest.RCState.Value, NullValueHandling.Remove);
        }
        if (folderRequest.JobIds != null && folderRequest.JobIds.Length > 0)
        {
            // Each id becomes its own repeated JobIds entry. For example, [4, 7] gives
            // JobIds=4&JobIds=7.
            folderRequest.JobIds.ToList().ForEach(x => url = url.AppendQueryParam("JobIds", x, NullValueHandling.Remove));
        }
        if (!string.IsNullOrWhiteSpace(folderRequest.FileName))
        {
            // The false argument makes Flurl encode the file name rather than treat it as already
            // encoded.
            url = url.AppendQueryParam("FileName", folderRequest.FileName, false, NullValueHandling.Remove);
        }

        return url;
    }

    /// <summary>
    /// Appends query parameters for NC folder image dimensions to the specified URL.
    /// </summary>
    /// <param name="url">The URL to which the image dimension query parameters will be appended.</param>
    /// <param name="width">The desired image width in pixels. If null, the width parameter is not included.</param>
    /// <param name="height">The desired image height in pixels. If null, the height parameter is not included.</param>
    /// <returns>The URL with the specified width and height query parameters appended, or the original URL if both parameters
    /// are null.</returns>
    internal static Url AppendNCFolderImageUriString(this Url url, int? width, int? height)
    {
        // With neither dimension given, no query string is added, and the server applies its own
        // defaults.
        if (width is null && height is null)
        {
            return url;
        }

        if (width is not null)
        {
            url = url.AppendQueryParam("width", width.Value, NullValueHandling.Remove);
        }
        if (height is not null)
        {
            url = url.AppendQueryParam("height", height.Value, NullValueHandling.Remove);
        }

        return url;
    }
}
