using Flurl;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

/// <summary>
/// Provides extension methods for constructing and manipulating URLs for report API requests.
/// </summary>
/// <remarks>This class contains methods that enable building URLs with query parameters specific to report
/// queries, simplifying the process of generating report download links. All methods are intended for internal use
/// within the LanriNor.Mobile.Client.Infrastructure assembly and are not designed for direct consumer
/// invocation.</remarks>
internal static class ReportApiExtensions
{
    /// <summary>
    /// Appends query parameters for report generator requests to the specified URL.
    /// </summary>
    /// <remarks>The query parameters are set on the given URL instance, which is returned. Null or empty values
    /// in the query are not added as query parameters.</remarks>
    /// <param name="url">The base URL to which the report generator query parameters will be appended.</param>
    /// <param name="query">An object containing the parameters for the report request. Cannot be null.</param>
    /// <returns>The URL with the report generator parameters appended as query string values.</returns>
    internal static Url AppendReportGeneratorUriString(this Url url, ReportQuery query)
    {
        // Flurl's Url is mutable, so SetQueryParam changes url in place even though the result is
        // ignored.
        url.SetQueryParam("SiteNr", query.SiteNr);

        // Template is the only value skipped when blank. SiteNr, UserId and ReportType are always
        // set.
        if (!string.IsNullOrWhiteSpace(query.Template))
        {
            url.SetQueryParam("Template", query.Template);
        }

        url.SetQueryParam("UserId", query.UserId);
        url.SetQueryParam("ReportType", query.ReportType);

        // Ids may be null or empty, and then no Ids key is written.
        if (query.Ids != null && query.Ids.Length > 0)
        {
            query.Ids.ToList().ForEach(x => url.AppendQueryParam("Ids", x));
        }

        return url;
    }
}
