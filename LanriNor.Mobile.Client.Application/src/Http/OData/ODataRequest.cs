/*
 * Extends the query options with paging and count settings, passing the first six constructor
 * arguments to ODataQueryRequest.
 */
namespace LanriNor.Mobile.Client.Application.Http.OData;

public record ODataRequest(string? Select = null, string? Filter = null, string? Expand = null, string? OrderBy = null, OrderByEnum OrderByEnum = OrderByEnum.Asc, string? Apply = null, int? Top = null, int? Skip = null, bool? Count = null) : ODataQueryRequest(Select, Filter, Expand, OrderBy, OrderByEnum, Apply)
{
    #region Properties

    /// <summary>
    /// Top, Skip and Count stay null unless given.
    /// </summary>
    public int? Top { get; set; } = Top;
    public int? Skip { get; set; } = Skip;
    public bool? Count { get; set; } = Count;
    #endregion
}
