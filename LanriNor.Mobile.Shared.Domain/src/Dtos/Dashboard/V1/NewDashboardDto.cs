namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

/// <summary>
/// Data to create or replace a dashboard; its items replace the stored ones completely.
/// </summary>
public class NewDashboardDto
{
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? Configuration { get; set; }
    public int Order { get; set; }
    public ICollection<DashboardItemDto> DashboardItems { get; set; } = new List<DashboardItemDto>();
}
