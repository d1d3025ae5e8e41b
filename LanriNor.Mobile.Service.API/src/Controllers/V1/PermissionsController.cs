/*
 * Serves the legacy permission list and inserts or updates single permission rows. Get reads
 * permissions through the permission service and maps each target object to a PermissionTargetType
 * by its runtime class name, casting the target's value to int as the id. CreateOrUpdate first
 * checks that the caller holds update rights on ModifyPermission, then finds a row by role, target
 * name and target id string, inserts or updates it, saves, and expires the service's permission
 * cache so later reads see the change.
 */
using System.ComponentModel;
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.Permissions;
using LanriNor.Mobile.Service.Domain.Models.Permissions.Dto;
using LanriNor.Mobile.Service.Infrastructure.Persistence;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

[Obsolete("This controller belongs to legacy F# application.")]
[ApiVersion(1, Deprecated = true)]
[ApiExplorerSettings(IgnoreApi = true)]
public sealed class PermissionsController(WTRmpDbContext dbContext, IPermissionServiceV1 permissionService) : ApiControllerBase
{
    private readonly WTRmpDbContext _dbWebContext = dbContext;
    private readonly IPermissionServiceV1 _permissionService = permissionService;

    [Obsolete("This endpoint belongs to legacy F# application.")]
    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(ICollection<PermissionDto>))]
    [HttpGet]
    public async Task<ICollection<PermissionDto>> Get(CancellationToken cancellationToken = default)
    {
        var permissions = await _permissionService.GetPermissionsAsync(cancellationToken);
        // A target whose class name is not one of the three listed throws, failing the whole list
        // rather than skipping that entry.
        return permissions.Select(x => new PermissionDto
        {
            Right = x.Right,
            RoleId = x.RoleId,
            Target = x.Target.GetType().Name switch
            {
                nameof(Category) => PermissionTargetType.Category,
                nameof(Dashboard) => PermissionTargetType.Dashboard,
                nameof(ModifyPermission) => PermissionTargetType.ModifyPermission,
                _ => throw new ArgumentException("Invalid Permission Target"),
            },
            TargetId = (int)x.Target.GetValue(),
        }).ToList();
    }

    [Obsolete("This endpoint belongs to legacy F# application.")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPost]
    public async Task<IActionResult> CreateOrUpdate([FromBody] PermissionDto permission, CancellationToken cancellationToken = default)
    {
        if (await _permissionService.HasPermissionForAsync(ModifyPermission.Instance, Right.Update, cancellationToken))
        {
            // May be null when the request has no identity name; the audit columns then get null.
            var userName = HttpContext?.User?.Identity?.Name;

            // Turns the enum into the string stored in the Target column; any other enum value
            // throws ArgumentException.
            var target = permission.Target.ToString() switch
            {
                "Category" => "Category",
                "Dashboard" => "Dashboard",
                "ModifyPermission" => "ModifyPermission",
                _ => throw new ArgumentException("Invalid Permission Target"),
            };
            // Category and Dashboard need a TargetId, and reading Value throws if it is missing;
            // ModifyPermission is stored with an empty target id. For example, Dashboard with
            // TargetId 7 is stored as "7".
            var targetId = permission.Target.ToString() switch
            {
                "Category" => permission.TargetId!.Value.ToString(),
                "Dashboard" => permission.TargetId!.Value.ToString(),
                "ModifyPermission" => string.Empty,
                _ => throw new ArgumentException("Invalid Permission Target"),
            };

            // Rows are matched on role, target and target id together; if several match,
            // FirstOrDefault takes the first.
            var db = await _dbWebContext.PermissionsV1.FirstOrDefaultAsync(x => x.RoleId == permission.RoleId && x.TargetId == targetId && x.Target == target, cancellationToken);

            if (db is null)
            {
                var add = new Shared.Domain.Entities.Web.DashboardVer1.Permission
                {
                    Target = target,
                    TargetId = targetId,
                    Right = permission.Right,
                    RoleId = permission.RoleId,
                    CreatedBy = userName,
                    CreatedTime = DateTime.Now,
                    UpdatedBy = userName,
                    UpdatedTime = DateTime.Now
                };
                _dbWebContext.Add(add);
            }
            else
            {
                // Only the right and the update audit fields change; creation fields are kept.
                db.Right = permission.Right;
                db.UpdatedBy = userName;
                db.UpdatedTime = DateTime.Now;
            }

            await _dbWebContext.SaveChangesAsync(cancellationToken);
            // The cache is expired only after the save succeeds, so a failed save leaves it
            // untouched.
            await _permissionService.ExpirePermissionsCacheAsync(cancellationToken);
            return Ok();
        }
        else
        {
            // Missing permission returns a validation error rather than a forbidden status, and
            // nothing is written.
            return HandleError(Error.Validation("General.Validation", "Permission required"));
        }
    }
}
