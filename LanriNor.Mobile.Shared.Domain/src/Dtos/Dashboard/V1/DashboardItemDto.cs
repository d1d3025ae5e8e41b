namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

/// <summary>
/// A zero or negative Id marks a new item when a dashboard is saved.
/// </summary>
public class DashboardItemDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Configuration { get; set; }
    public Guid WidgetGuid { get; set; }
    public string? WidgetConfiguration { get; set; }
}
