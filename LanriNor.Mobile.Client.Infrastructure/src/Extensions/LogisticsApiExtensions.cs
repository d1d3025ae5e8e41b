using Flurl;
using System.Globalization;
using LanriNor.Mobile.Client.Application.Http.Logistics;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

/// <summary>
/// Provides extension methods for building and manipulating API request URIs related to logistics operations.
/// </summary>
/// <remarks>This class contains internal static methods designed to assist with constructing query strings and
/// appending parameters to URIs for API communication within the logistics domain. It is not intended for direct use
/// outside of the defining assembly.</remarks>
internal static class LogisticsApiExtensions
{
    /// <summary>
    /// Contains the culture used for formatting dates and numbers in U.S. English conventions.
    /// </summary>
    /// <remarks>This field provides a read-only instance of <see cref="System.Globalization.CultureInfo"/>
    /// representing the 'en-US' culture. It is intended for internal use when culture-specific formatting or parsing
    /// should follow United States English rules.</remarks>
    private static readonly CultureInfo CULTURE_EN_US = new("en-US");

    /// <summary>
    /// Appends query parameters for the specified site part IDs to the given URL.
    /// </summary>
    /// <remarks>If the collection of part IDs is empty, the original URL is returned unchanged. The method
    /// preserves the order of part IDs as they appear in the enumerable.</remarks>
    /// <param name="url">The base URL to which the site parts query parameters will be appended.</param>
    /// <param name="partIds">A collection of integer site part IDs to include as query parameters. If the collection is empty, the URL is
    /// returned unchanged.</param>
    /// <returns>The URL with the specified site part IDs appended as query parameters. If no IDs are provided, returns the
    /// original URL.</returns>
    internal static Url AppendSitePartsQueryUriString(this Url url, IEnumerable<int> partIds)
    {
        // Any() and the foreach each enumerate partIds, so a lazy sequence runs twice.
        if (!partIds.Any())
        {
            return url;
        }

        // Add collection of integers
        foreach (var partId in partIds)
        {
            // Ids go out as repeated partIds keys, in the order they are enumerated.
            url = url.AppendQueryParam("partIds", partId, NullValueHandling.Remove);
        }

        return url;
    }

    /// <summary>
    /// Appends query parameters for logistics analysis to the specified URL based on the provided request
    /// data.
    /// </summary>
    /// <remarks>All non-null properties of the request object are added as query parameters. Date values are
    /// formatted in the U.S. English culture. This method does not validate the URL.</remarks>
    /// <param name="url">The base URL to which the logistics analysis query parameters will be appended.</param>
    /// <param name="request">An object containing logistics analysis filter and paging options. If null, no parameters are added and the
    /// original URL is returned.</param>
    /// <returns>The URL with the logistics analysis query parameters appended, or the original URL if the request is null.</returns>
    internal static Url AppendLogisticsAnalysisQueryUriString(this Url url, LogisticsAnalysisRequest request)
    {
        if (request == null)
        {
            return url;
        }

        // PriceOrAmount is always sent. Lower-casing turns "True" into "true", or "Price" into
        // "price" if it is an enum.
        url = url.AppendQueryParam("priceOrAmount", request.PriceOrAmount.ToString().ToLower(), false, NullValueHandling.Remove);

        if (request.From != null)
        {
            // The date is formatted with the en-US culture, so the server must parse the same
            // culture.
            url = url.AppendQueryParam("from", request.From.Value.ToString(CULTURE_EN_US), false, NullValueHandling.Remove);
        }

        if (request.To != null)
        {
            url = url.AppendQueryParam("to", request.To.Value.ToString(CULTURE_EN_US), false, NullValueHandling.Remove);
        }

        if (request.Top != null)
        {
            url = url.AppendQueryParam("top", request.Top.Value, NullValueHandling.Remove);
        }

        if (request.Page != null)
        {
            url = url.AppendQueryParam("page", request.Page.Value, NullValueHandling.Remove);
        }

        if (request.FromAccountNr != null)
        {
            url = url.AppendQueryParam("fromAccountNr", request.FromAccountNr.Value, NullValueHandling.Remove);
        }

        if (request.ToAccountNr != null)
        {
            url = url.AppendQueryParam("toAccountNr", request.ToAccountNr.Value, NullValueHandling.Remove);
        }

        if (request.WearPart != null)
        {
            url = url.AppendQueryParam("wearPart", request.WearPart.Value, NullValueHandling.Remove);
        }

        return url;
    }

    /// <summary>
    /// Appends query parameters for the specified actions request to the given URL.
    /// </summary>
    /// <remarks>Dates in the request are formatted using the U.S. English culture. This method does not
    /// validate the URL; it sets the query parameters on the given URL instance and returns it.</remarks>
    /// <param name="url">The base URL to which the query parameters will be appended.</param>
    /// <param name="request">The actions request containing start and end date filters. If null, the original URL is returned unchanged.</param>
    /// <returns>The URL with the query parameters from the actions request appended, or the original URL if no parameters are
    /// specified.</returns>
    internal static Url AppendActionsQueryUriString(this Url url, ActionsRequest request)
    {
        if (request == null)
        {
            return url;
        }

        if (request.DateStart.HasValue)
        {
            // SetQueryParam replaces any existing dateStart on the URL instead of adding a second
            // one.
            url = url.SetQueryParam("dateStart", request.DateStart.Value.ToString(CULTURE_EN_US), false, NullValueHandling.Remove);
        }

        if (request.DateEnd.HasValue)
        {
            url = url.SetQueryParam("dateEnd", request.DateEnd.Value.ToString(CULTURE_EN_US), false, NullValueHandling.Remove);
        }

        return url;
    }
}
