using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

/// <summary>
/// Maps category and dashboard permissions to the shared transfer object and back.
/// </summary>
public static class PermissionDtoExtensions
{
    public static PermissionDto ToDto(this CategoryPermission entity) => new()
    {
        Id = entity.Id,
        RoleId = entity.RoleId,
        DashboardCategoryId = entity.DashboardCategoryId,
        Right = entity.Right,
    };

    public static PermissionDto ToDto(this DashboardPermission entity) => new()
    {
        Id = entity.Id,
        RoleId = entity.RoleId,
        DashboardId = entity.DashboardId,
        Right = entity.Right,
    };

    /// <summary>
    /// With no entity given, a new record is built; otherwise the given entity is updated in place
    /// and returned. Id and audit fields are left to the caller.
    /// </summary>
    public static CategoryPermission FromCategoryTypeDto(this PermissionDto dto, CategoryPermission? entity = null)
    {
        entity ??= new CategoryPermission();

        entity.RoleId = dto.RoleId;
        entity.Right = dto.Right;
        entity.DashboardCategoryId = dto.DashboardCategoryId ?? entity.DashboardCategoryId;

        return entity;
    }

    /// <summary>
    /// With no entity given, a new record is built; otherwise the given entity is updated in place
    /// and returned. Id and audit fields are left to the caller.
    /// </summary>
    public static DashboardPermission FromDashboardTypeDto(this PermissionDto dto, DashboardPermission? entity = null)
    {
        entity ??= new DashboardPermission();

        entity.RoleId = dto.RoleId;
        entity.Right = dto.Right;
        entity.DashboardId = dto.DashboardId ?? entity.DashboardId;

        return entity;
    }
}
