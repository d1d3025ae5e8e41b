/*
 * Adds optional width, height and quality parameters for tool image requests. A null request, or
 * one with all three values unset, leaves the url as it was.
 */
using Flurl;
using LanriNor.Mobile.Client.Application.Http.Tools;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

internal static class ToolsApiExtensions
{
    internal static Url AppendImageQueryUriString(this Url url, ToolImageRequest request)
    {
        if (request is null ||
            (request.Width is null && request.Height is null && request.Quality is null))
        {
            return url;
        }

        if (request.Width is not null)
        {
            // Each set value is appended as its string form, in the order width, height, quality,
            // so a Width of 200 gives width=200.
            url = url.AppendQueryParam("width", request.Width.Value.ToString(), false, NullValueHandling.Remove);
        }
        if (request.Height is not null)
        {
            url = url.AppendQueryParam("height", request.Height.Value.ToString(), false, NullValueHandling.Remove);
        }
        if (request.Quality is not null)
        {
            url = url.AppendQueryParam("quality", request.Quality.Value.ToString(), false, NullValueHandling.Remove);
        }

        return url;
    }
}
