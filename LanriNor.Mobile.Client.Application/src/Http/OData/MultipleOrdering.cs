/*
 * One sort key with direction, ascending unless given; properties stay settable after
 * construction.
 */
namespace LanriNor.Mobile.Client.Application.Http.OData;

public record MultipleOrdering(string PropertyName, OrderByEnum OrderBy = OrderByEnum.Asc)
{
    public string PropertyName { get; set; } = PropertyName;

    public OrderByEnum OrderBy { get; set; } = OrderBy;
}
