/*
 * One dashboard of the older model, with its configuration text and its items; DashboardItems
 * starts as an empty list.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

public class DashboardDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public int Order { get; set; }
    public string? Configuration { get; set; }
    public ICollection<DashboardItemDto> DashboardItems { get; set; } = new List<DashboardItemDto>();
}
