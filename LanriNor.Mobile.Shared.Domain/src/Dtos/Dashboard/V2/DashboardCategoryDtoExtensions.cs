/*
 * Converts dashboard categories between entity and DTO form in both directions. ToDto copies the
 * Id, audit fields and child dashboards, turning each dashboard into a DTO through
 * DashboardDtoExtensions.ToDto. FromDto either builds a new entity or overwrites the one passed
 * in, and never copies the Id, audit fields or dashboards back.
 */
using System.Linq;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

public static class DashboardCategoryDtoExtensions
{
    public static DashboardCategoryDto ToDto(this DashboardCategoryV2 entity) => new()
    {
        Id = entity.Id,
        CreatedBy = entity.CreatedBy,
        CreatedTime = entity.CreatedTime,
        UpdatedBy = entity.UpdatedBy,
        UpdatedTime = entity.UpdatedTime,

        DefaultName = entity.DefaultName,
        Description = entity.Description,
        DisplayOrder = entity.DisplayOrder,
        UniqueId = entity.UniqueId,
        CustomSettings = entity.CustomSettings.ToList(),
        Dashboards = entity.Dashboards.Select(d => d.ToDto()).ToList(),
    };

    public static DashboardCategoryV2 FromDto(this DashboardCategoryDto dto, DashboardCategoryV2? entity = null)
    {
        if (entity == null)
        {
            return new DashboardCategoryV2
            {
                DefaultName = dto.DefaultName,
                Description = dto.Description,
                DisplayOrder = dto.DisplayOrder,
                UniqueId = dto.UniqueId,
                CustomSettings = dto.CustomSettings.ToList(),
            };
        }

        // On update DefaultName keeps its stored value; it is only taken from the DTO when a new
        // entity is created.
        entity.Description = dto.Description;
        entity.DisplayOrder = dto.DisplayOrder;
        entity.UniqueId = dto.UniqueId;
        entity.CustomSettings = dto.CustomSettings.ToList();

        return entity;
    }
}
