/*
 * Legacy version 1 endpoints for dashboard categories and the dashboards inside them, all
 * delegating to IDashboardServiceV1. Each write first asks IPermissionServiceV1 whether the caller
 * may act: admin status for a new category, otherwise a right on a Category or Dashboard object.
 * When the check fails, the action returns a General.Validation error without calling the service.
 * Create and update share one service method per entity, told apart by a null or set id argument.
 * Request bodies are converted with the ToDto extension helpers before they reach the service.
 */
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using LanriNor.Mobile.Service.Application.Http.Dashboard.V1;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.Permissions;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Dashboards;

/// <summary>
/// Marked as deprecated version 1.0 and listed in the legacy API explorer group; Obsolete makes the
/// compiler warn at any direct use.
/// </summary>
[ApiVersion(1.0, Deprecated = true)]
[ApiExplorerSettings(GroupName = "LanriNor Mobile Legacy API")]
[Obsolete("This controller belongs to legacy F# application.")]
public sealed class CategoriesController : ApiControllerBase
{
    /// <summary>
    /// Shared message for failed right checks; only Create uses its own admin message instead.
    /// </summary>
    private const string PermissionRequired = "Permission required";

    #region "Categories & Dashboards"

    /// <summary>
    /// Get dashboard categories.
    /// </summary>
    [HttpGet]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> Get([FromServices] IDashboardServiceV1 dashboardService, CancellationToken cancellationToken = default)
        => HandleResult(await dashboardService.GetCategoriesAsync(cancellationToken));

    /// <summary>
    /// Create a new category.
    /// </summary>
    [HttpPost]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> Create([FromBody] NewDashboardCategoryRequest dashboardCategory, [FromServices] IDashboardServiceV1 dashboardService, [FromServices] IPermissionServiceV1 permissionService, CancellationToken cancellationToken = default)
    {
        // A new category has no id to check rights on, so creation asks only whether the caller is
        // an admin.
        if (!await permissionService.IsAdminAsync(cancellationToken))
        {
            return HandleError(Error.Validation("General.Validation", "Need admin rights"));
        }

        // Null fills the id argument, where Update passes the route id. The caller's identity name
        // is passed along, and the ! only silences the nullable warning; it does not guard against
        // null.
        return HandleResult(await dashboardService.CreateOrUpdateCategoryAsync(User.Identity.Name!, NewDashboardCategoryRequestExtensions.ToDto(dashboardCategory), null, cancellationToken));
    }

    /// <summary>
    /// Update category.
    /// </summary>
    [HttpPut("{id}")]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> Update(int id, [FromBody] NewDashboardCategoryRequest dashboardCategory, [FromServices] IDashboardServiceV1 dashboardService, [FromServices] IPermissionServiceV1 permissionService, CancellationToken cancellationToken = default)
    {
        // Right.Update is checked on the specific category from the route, and a failure returns
        // before anything is written.
        if (!await permissionService.HasPermissionForAsync(new Category(id), Right.Update, cancellationToken))
        {
            return HandleError(Error.Validation("General.Validation", PermissionRequired));
        }

        return HandleResult(await dashboardService.CreateOrUpdateCategoryAsync(User.Identity.Name!, NewDashboardCategoryRequestExtensions.ToDto(dashboardCategory), id, cancellationToken));
    }

    /// <summary>
    /// Delete dashboard category and related dashboards.
    /// </summary>
    [HttpDelete("{id}")]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> Delete(int id, [FromServices] IDashboardServiceV1 dashboardService, [FromServices] IPermissionServiceV1 permissionService, CancellationToken cancellationToken = default)
    {
        // Right.Delete on the same category object must pass before DeleteCategoryAsync runs.
        if (!await permissionService.HasPermissionForAsync(new Category(id), Right.Delete, cancellationToken))
        {
            return HandleError(Error.Validation("General.Validation", PermissionRequired));
        }

        return HandleResult(await dashboardService.DeleteCategoryAsync(id, cancellationToken));
    }
    #endregion

    #region "Dashboards"

    /// <summary>
    /// Create a new dashboard.
    /// </summary>
    [HttpPost("{categoryId}/dashboards")]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> CreateDashboard(int categoryId, [FromBody] NewDashboardRequest newDashboard, [FromServices] IDashboardServiceV1 dashboardService, [FromServices] IPermissionServiceV1 permissionService, CancellationToken cancellationToken = default)
    {
        // A new dashboard has no id yet, so the gate is Right.Create on its parent category.
        if (!await permissionService.HasPermissionForAsync(new Category(categoryId), Right.Create, cancellationToken))
        {
            return HandleError(Error.Validation("General.Validation", PermissionRequired));
        }

        // CategoryId places the new dashboard, and null again fills the dashboard id slot that
        // UpdateDashboard fills from its route.
        return HandleResult(await dashboardService.CreateOrUpdateDashboardAsync(User.Identity.Name!, categoryId, NewDashboardRequestExtensions.ToDto(newDashboard), null, cancellationToken));
    }

    /// <summary>
    /// Update existing dashboard.
    /// </summary>
    [HttpPut("{categoryId}/dashboards/{dashboardId}")]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> UpdateDashboard(int categoryId, int dashboardId, [FromBody] NewDashboardRequest newDashboard, [FromServices] IDashboardServiceV1 dashboardService, [FromServices] IPermissionServiceV1 permissionService, CancellationToken cancellationToken = default)
    {
        // Here the right is checked on the dashboard itself; categoryId from the route is not part
        // of the check and only goes to the service.
        if (!await permissionService.HasPermissionForAsync(new Dashboard(dashboardId), Right.Update, cancellationToken))
        {
            return HandleError(Error.Validation("General.Validation", PermissionRequired));
        }

        return HandleResult(await dashboardService.CreateOrUpdateDashboardAsync(User.Identity.Name!, categoryId, NewDashboardRequestExtensions.ToDto(newDashboard), dashboardId, cancellationToken));
    }

    /// <summary>
    /// Delete dashboard and settings.
    /// </summary>
    [HttpDelete("dashboards/{id}")]
    [Obsolete("This endpoint belongs to legacy F# application.")]
    public async Task<IActionResult> DeleteDashboard(int id, [FromServices] IDashboardServiceV1 dashboardService, [FromServices] IPermissionServiceV1 permissionService, CancellationToken cancellationToken = default)
    {
        // This route has no category segment, so only the dashboard's own Delete right is checked.
        if (!await permissionService.HasPermissionForAsync(new Dashboard(id), Right.Delete, cancellationToken))
        {
            return HandleError(Error.Validation("General.Validation", PermissionRequired));
        }

        return HandleResult(await dashboardService.DeleteDashboardAsync(id, cancellationToken));
    }
    #endregion
}
