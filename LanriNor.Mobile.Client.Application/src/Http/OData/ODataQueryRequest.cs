/*
 * Holds OData query options as settable strings with a sort direction; extra sort keys go in
 * MultipleOrderings.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Application.Http.OData;

public record ODataQueryRequest(string? Select = null, string? Filter = null, string? Expand = null, string? OrderBy = null, OrderByEnum OrderByEnum = OrderByEnum.Asc, string? Apply = null)
{
    public string? Select { get; set; } = Select;

    public string? Filter { get; set; } = Filter;

    public string? Expand { get; set; } = Expand;

    public string? OrderBy { get; set; } = OrderBy;

    public OrderByEnum OrderByEnum { get; set; } = OrderByEnum;
    public string? Apply { get; set; } = Apply;
    /// <summary>
    /// Starts empty; with-expressions share this list, and record equality compares it by
    /// reference.
    /// </summary>
    public List<MultipleOrdering> MultipleOrderings { get; set; } = new List<MultipleOrdering>();
}
