using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

/// <summary>
/// One permission row of either kind: a category permission sets DashboardCategoryId, a dashboard
/// permission sets DashboardId.
/// </summary>
public record PermissionDto
{
    public int Id { get; set; }

    public int RoleId { get; set; }

    public int? DashboardCategoryId { get; set; }

    public int? DashboardId { get; set; }

    public DashboardRights Right { get; set; }
}
