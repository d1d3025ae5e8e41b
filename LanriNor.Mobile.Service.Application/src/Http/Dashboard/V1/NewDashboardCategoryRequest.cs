/*
 * Holds the fields for a new dashboard category and maps them one to one onto the shared DTO; both
 * the class and its mapping are marked obsolete.
 */
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;

namespace LanriNor.Mobile.Service.Application.Http.Dashboard.V1;

/// <summary>
/// Request to create a new dashboard category.
/// </summary>
[Obsolete("This DTO belongs to legacy F# application. Do not use it in new code.")]
public class NewDashboardCategoryRequest
{
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? Color { get; set; }
    public int? DefaultDashboardId { get; set; }
    public int Order { get; set; }
}

public static class NewDashboardCategoryRequestExtensions
{
    [Obsolete("This DTO belongs to legacy F# application. Do not use it in new code.")]
    public static NewDashboardCategoryDto ToDto(this NewDashboardCategoryRequest request)
    {
        // Each property is copied as is, with no trimming or null checks, so an unset Name,
        // Description or Color reaches the DTO as null and an unset Order as 0.
        return new NewDashboardCategoryDto
        {
            Name = request.Name,
            Description = request.Description,
            Color = request.Color,
            DefaultDashboardId = request.DefaultDashboardId,
            Order = request.Order
        };
    }
}
