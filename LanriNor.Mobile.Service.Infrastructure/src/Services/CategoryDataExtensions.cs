/*
 * Extension methods that turn dashboard category and dashboard entities into DTOs by copying each
 * field one-to-one. CustomSettings is copied into a new list with ToList, so changes to the DTO's
 * list do not reach the source collection.
 */
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal static class CategoryDataExtensions
{
    /// <summary>
    /// A null CustomSettings makes ToList throw ArgumentNullException.
    /// </summary>
    public static DashboardCategoryDto ToDto(this CategoryData categoryData)
    {
        return new DashboardCategoryDto
        {
            UniqueId = categoryData.UniqueId,
            DefaultName = categoryData.DefaultName,
            Description = categoryData.Description,
            DisplayOrder = categoryData.DisplayOrder,
            CustomSettings = categoryData.CustomSettings.ToList()
        };
    }

    /// <summary>
    /// Same mapping as the category overload, plus RoutePath.
    /// </summary>
    public static DashboardDto ToDto(this DashboardData dashboardData)
    {
        return new DashboardDto
        {
            UniqueId = dashboardData.UniqueId,
            RoutePath = dashboardData.RoutePath,
            DefaultName = dashboardData.DefaultName,
            Description = dashboardData.Description,
            DisplayOrder = dashboardData.DisplayOrder,
            CustomSettings = dashboardData.CustomSettings.ToList()
        };
    }
}
