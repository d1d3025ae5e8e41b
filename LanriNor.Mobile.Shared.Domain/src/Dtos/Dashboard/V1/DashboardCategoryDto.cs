namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

/// <summary>
/// Category of the older dashboard model with the dashboards the caller may read.
/// </summary>
public class DashboardCategoryDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? Color { get; set; }
    public int? DefaultDashboardId { get; set; }
    public int Order { get; set; }
    public ICollection<DashboardDto> Dashboards { get; set; } = new List<DashboardDto>();
}
