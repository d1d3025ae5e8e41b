/*
 * Converts dashboards between entity and DTO form. ToDto copies every field, including the Id and
 * audit fields. FromDto returns a new entity when none is passed, or overwrites the given entity
 * and returns that same instance, so an existing entity is updated rather than replaced.
 */
using System.Linq;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

public static class DashboardDtoExtensions
{
    public static DashboardDto ToDto(this DashboardV2 entity) => new()
    {
        Id = entity.Id,
        CreatedBy = entity.CreatedBy,
        CreatedTime = entity.CreatedTime,
        UpdatedBy = entity.UpdatedBy,
        UpdatedTime = entity.UpdatedTime,
        UniqueId = entity.UniqueId,
        RoutePath = entity.RoutePath,

        DefaultName = entity.DefaultName,
        Description = entity.Description,
        DisplayOrder = entity.DisplayOrder,
        CustomSettings = entity.CustomSettings.ToList(),
        DashboardCategoryId = entity.DashboardCategoryId,
    };

    public static DashboardV2 FromDto(this DashboardDto dto, DashboardV2? entity = null)
    {
        if (entity == null)
        {
            return new DashboardV2()
            {
                UniqueId = dto.UniqueId,
                RoutePath = dto.RoutePath,
                DefaultName = dto.DefaultName,
                Description = dto.Description,
                DisplayOrder = dto.DisplayOrder,
                CustomSettings = dto.CustomSettings.ToList(),
                DashboardCategoryId = dto.DashboardCategoryId,
            };
        }

        // DefaultName is not written here, so an update keeps the stored name while every other
        // mapped DTO field replaces the entity's value.
        entity.UniqueId = dto.UniqueId;
        entity.RoutePath = dto.RoutePath;
        entity.Description = dto.Description;
        entity.DisplayOrder = dto.DisplayOrder;
        entity.CustomSettings = dto.CustomSettings.ToList();
        entity.DashboardCategoryId = dto.DashboardCategoryId;

        return entity;
    }
}
