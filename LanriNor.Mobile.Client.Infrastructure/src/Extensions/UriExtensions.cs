using Flurl;
using System.Text;
using LanriNor.Mobile.Client.Application.Http.OData;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

/// <summary>
/// Provides extension methods for constructing OData query options on <see cref="Url"/> instances.
/// </summary>
/// <remarks>UriExtensions contains methods that simplify appending OData-specific query parameters, such as
/// $orderby, $select, $filter, $expand, and paging options, to a URL. These extensions are intended to be used when
/// building requests to OData services, ensuring correct formatting of query parameters. The query parameters are
/// appended to the given URL instance.</remarks>
public static class UriExtensions
{
    /// <summary>
    /// OData system query option names. The '$' prefix is part of the key.
    /// </summary>
    private const string OrderByParamName = "$orderby";
    private const string SelectParamName = "$select";
    private const string FilterParamName = "$filter";
    private const string ExpandParamName = "$expand";
    private const string ApplyParamName = "$apply";
    /// <summary>
    /// The leading space separates the property from its direction. For example, "Name" becomes
    /// "Name desc".
    /// </summary>
    private const string ORDER_BY_ASC = " asc";
    private const string ORDER_BY_DESC = " desc";

    /// <summary>
    /// Appends OData query options to the specified URL based on the provided OData query request.
    /// </summary>
    /// <remarks>If the provided OData request object is null, the original URL is returned unchanged. All
    /// supported OData query options are appended as query parameters to the URL.</remarks>
    /// <param name="url">The base URL to which OData query options will be appended.</param>
    /// <param name="oDataRequest">An OData request object containing the query options to apply. If null, no OData options are added.</param>
    /// <returns>The URL with OData query options appended as query parameters, or the original URL if no OData options
    /// are provided.</returns>
    public static Url AddOData(this Url url, ODataQueryRequest oDataRequest)
    {
        if (oDataRequest == null)
        {
            return url;
        }

        // ODataQueryRequest carries no paging, so only the filter and shape options apply.
        return ApplyQueryOptions(url, oDataRequest);
    }

    /// <summary>
    /// Appends OData query options to the specified URL based on the provided OData request.
    /// </summary>
    /// <param name="url">The base URL to which OData query options will be appended.</param>
    /// <param name="oDataRequest">An object containing OData query parameters, such as filter, select, and ordering options. If null, the original URL is returned.</param>
    /// <returns>The URL with OData query options applied, or the original URL if no options are specified in the request.</returns>
    public static Url AddOData(this Url url, ODataRequest oDataRequest)
    {
        if (oDataRequest == null)
        {
            return url;
        }

        // Query options come before paging, so $top, $skip and $count always sit at the end.
        url = ApplyQueryOptions(url, oDataRequest);
        url = AppendPagingOptions(url, oDataRequest);

        return url;
    }

    /// <summary>
    /// Applies OData query options to the specified URL based on the values in the provided request object.
    /// </summary>
    /// <remarks>This method appends OData query parameters such as $select, $filter, $expand, $apply, and
    /// $orderby to the URL as described by the ODataQueryRequest. The method does not modify the request
    /// object.</remarks>
    /// <param name="url">The base URL to which the OData query options will be appended.</param>
    /// <param name="oDataRequest">An object containing the OData query options to apply. Cannot be null. Only non-null properties will result in
    /// query parameters being added to the URL.</param>
    /// <returns>The URL instance with the OData query options appended as query parameters.</returns>
    private static Url ApplyQueryOptions(Url url, ODataQueryRequest oDataRequest)
    {
        url = AppendIfNotEmpty(url, SelectParamName, oDataRequest.Select);
        url = AppendIfNotEmpty(url, FilterParamName, oDataRequest.Filter);
        url = AppendIfNotEmpty(url, ExpandParamName, oDataRequest.Expand);
        url = AppendIfNotEmpty(url, ApplyParamName, oDataRequest.Apply);
        url = AppendOrdering(url, oDataRequest);

        return url;
    }

    /// <summary>
    /// Appends a query parameter to the specified URL if the provided value is not null, empty, or whitespace.
    /// </summary>
    /// <param name="url">The URL to which the query parameter will be appended.</param>
    /// <param name="name">The name of the query parameter to add.</param>
    /// <param name="value">The value of the query parameter to add. If null, empty, or consists only of whitespace, the parameter is not
    /// added.</param>
    /// <returns>The URL with the specified query parameter appended if the value is valid; otherwise, the original
    /// URL.</returns>
    private static Url AppendIfNotEmpty(Url url, string name, string? value)
    {
        // Whitespace-only values are dropped, so an empty $filter is never sent.
        return !string.IsNullOrWhiteSpace(value)
            ? url.AppendQueryParam(name, value, false, NullValueHandling.Remove)
            : url;
    }

    /// <summary>
    /// Appends ordering parameters to the specified URL based on the provided OData query request.
    /// </summary>
    /// <remarks>If both single and multiple ordering properties are specified in the request, only the single
    /// ordering will be appended. If neither is specified, the original URL is returned unchanged.</remarks>
    /// <param name="url">The base URL to which ordering parameters will be appended.</param>
    /// <param name="oDataRequest">An object containing OData query options, including optional single or multiple ordering properties. Cannot be
    /// null.</param>
    /// <returns>The URL with the appropriate ordering parameters appended, or the original URL if no ordering is specified in
    /// the request.</returns>
    private static Url AppendOrdering(Url url, ODataQueryRequest oDataRequest)
    {
        // A single OrderBy takes priority, and MultipleOrderings is ignored when both are set.
        if (!string.IsNullOrWhiteSpace(oDataRequest.OrderBy))
        {
            return url.AppendQueryParam(
                OrderByParamName,
                oDataRequest.OrderBy + GetOrderSuffix(oDataRequest.OrderByEnum),
                false,
                NullValueHandling.Remove);
        }

        // The property pattern is false for null, so a null list is skipped without an exception.
        if (oDataRequest.MultipleOrderings is { Count: > 0 })
        {
            return url.AppendQueryParam(
                OrderByParamName,
                BuildMultipleOrderings(oDataRequest.MultipleOrderings),
                false,
                NullValueHandling.Remove);
        }

        return url;
    }

    /// <summary>
    /// Gets the suffix string used to indicate ascending or descending order for the specified order-by direction.
    /// </summary>
    /// <param name="orderByEnum">The direction used to order items. Specify OrderByEnum.Asc to indicate ascending order (" asc") or OrderByEnum.Desc to indicate descending order (" desc").</param>
    /// <returns>A string containing " asc" if <paramref name="orderByEnum"/> is specified as ascending; otherwise, " desc".</returns>
    private static string GetOrderSuffix(OrderByEnum orderByEnum)
    {
        // Every value other than Ascending maps to " desc".
        return orderByEnum == OrderByEnum.Asc ? ORDER_BY_ASC : ORDER_BY_DESC;
    }

    /// <summary>
    /// Builds a string representation of multiple ordering expressions, including their sort order.
    /// </summary>
    /// <remarks>The method appends a comma between each ordering expression and includes the sort order as
    /// either 'asc' or 'desc' for each property. The method does not validate the contents of the ordering expressions
    /// or sort property names.</remarks>
    /// <param name="orderings">A collection of ordering expressions, where each item specifies a property name and the desired sort order
    /// (ascending or descending).</param>
    /// <returns>A string containing the ordering expressions separated by commas, each appended with its corresponding sort
    /// order.</returns>
    private static string BuildMultipleOrderings(IEnumerable<MultipleOrdering> orderings)
    {
        // A comma is written before each item except the first. For example, (Name, Asc) and (Id,
        // Desc) give "Name asc,Id desc".
        StringBuilder builder = new();

        foreach (MultipleOrdering ordering in orderings)
        {
            if (builder.Length > 0)
            {
                builder.Append(',');
            }

            builder.Append(ordering.PropertyName);
            builder.Append(GetOrderSuffix(ordering.OrderBy));
        }

        return builder.ToString();
    }

    /// <summary>
    /// Appends pagination query parameters to the specified URL based on the provided OData request.
    /// </summary>
    /// <remarks>This method is typically used to prepare OData-compliant URLs for paging large result sets
    /// from services that support $top, $skip, and $count parameters in their query strings.</remarks>
    /// <param name="url">The base URL to which paging parameters will be appended. Cannot be null or empty.</param>
    /// <param name="oDataRequest">An object containing the pagination settings, such as Top, Skip, and Count. Must not be null.</param>
    /// <returns>The URL with the specified pagination parameters appended as query string values if any are defined in
    /// the request; otherwise, the original URL.</returns>
    private static Url AppendPagingOptions(Url url, ODataRequest oDataRequest)
    {
        if (oDataRequest.Top != null)
        {
            url = url.AppendQueryParam(
                "$top",
                oDataRequest.Top,
                NullValueHandling.Remove);
        }

        if (oDataRequest.Skip != null)
        {
            url = url.AppendQueryParam(
                        "$skip",
                        oDataRequest.Skip,
                        NullValueHandling.Remove);
        }

        if (oDataRequest.Count != null)
        {
            // The bool is lower-cased to OData's "true" or "false".
            url = url.AppendQueryParam("$count",
                      oDataRequest.Count.HasValue ? oDataRequest.Count.ToString().ToLower() : null,
                      false,
                      NullValueHandling.Remove);
        }

        return url;
    }
}
