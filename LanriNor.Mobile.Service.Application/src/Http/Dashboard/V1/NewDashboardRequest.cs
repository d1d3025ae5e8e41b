/*
 * Holds the fields for a new dashboard along with its items as shared DTOs, and is marked
 * obsolete.
 */
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

namespace LanriNor.Mobile.Service.Application.Http.Dashboard.V1;

/// <summary>
/// Request to create a new dashboard.
/// </summary>
[Obsolete("This DTO belongs to legacy F# application. Do not use it in new code.")]
public class NewDashboardRequest
{
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? Configuration { get; set; }
    public int Order { get; set; }
    /// <summary>
    /// Starts as an empty collection rather than null when no items are assigned.
    /// </summary>
    public ICollection<DashboardItemDto> DashboardItems { get; set; } = [];
}
