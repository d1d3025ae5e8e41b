/*
 * Turns a RunExternalProcessRequest into query parameters on a Flurl Url. Only non-blank values
 * are added.
 */
using Flurl;
using LanriNor.Mobile.Client.Application.Http.ExternalProcess;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

internal static class ExternalProcessApiExtensions
{
    internal static Url AppendRunWithResultQueryParams(
        this Url url,
        RunExternalProcessRequest request)
    {
        // A null request adds nothing, and the caller gets back the url it passed in.
        if (request is null)
        {
            return url;
        }

        if (!string.IsNullOrWhiteSpace(request.ProcessName))
        {
            url = url.AppendQueryParam("processName", request.ProcessName, false, NullValueHandling.Remove);
        }

        if (!string.IsNullOrWhiteSpace(request.Arguments))
        {
            // With isEncoded false, Flurl escapes the value, so spaces or '&' in arguments stay
            // inside one parameter.
            url = url.AppendQueryParam("arguments", request.Arguments, false, NullValueHandling.Remove);
        }

        return url;
    }
}
