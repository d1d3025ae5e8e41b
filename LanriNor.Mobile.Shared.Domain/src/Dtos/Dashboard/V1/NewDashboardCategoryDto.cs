/*
 * Data for a new category: DashboardCategoryDto without an Id or dashboards.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

public class NewDashboardCategoryDto
{
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? Color { get; set; }
    public int? DefaultDashboardId { get; set; }
    public int Order { get; set; }
}
