/*
 * Reads, checks, creates, updates and deletes role permissions stored in two tables of
 * WTRmpDbContext: one for dashboard categories and one for single dashboards. Public methods
 * choose the table from a DashboardTypes value, or from which id is set on a PermissionDto, and
 * then delegate to a private helper for that table. Each write helper calls SaveChangesAsync
 * itself. The batch method runs those helpers one by one inside TransactionContextAsync from
 * InfrastructureBase. Not-found, validation and unsupported-type cases come back as ErrorOr errors
 * rather than exceptions.
 */
using ErrorOr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class PermissionRepository : InfrastructureBase, IPermissionRepository
{
    private readonly WTRmpDbContext _rmpDbContext;

    public PermissionRepository(ILogger<PermissionRepository> logger, WTRmpDbContext rmpDbContext) : base(logger)
    {
        _rmpDbContext = rmpDbContext;
    }
    
    /// <summary>
    /// Runs two separate queries and concatenates their results, category permissions first and
    /// then dashboard permissions. If both tables are empty, the result is an empty list, not an
    /// error.
    /// </summary>
    public async Task<ErrorOr<IEnumerable<PermissionDto>>> GetAsync(
        CancellationToken cancellationToken = default)
    {
        var catList = await _rmpDbContext.CategoryPermissions
            .Select(x => x.ToDto()).ToListAsync(cancellationToken);
        
        var dashList = await _rmpDbContext.DashboardPermissions
            .Select(x => x.ToDto()).ToListAsync(cancellationToken);
        
        List<PermissionDto> data = [];
        data.AddRange(catList);
        data.AddRange(dashList);
        
        return data;
    }
    
    /// <summary>
    /// Looks up a row matching both the target id and the role id in the table chosen by
    /// dashboardType. A missing row gives NotFound, and any other DashboardTypes value falls
    /// through to a Failure.
    /// </summary>
    public async Task<ErrorOr<Success>> IsPermissionExistAsync(
        int id,
        int userRoleId,
        DashboardTypes dashboardType,
        CancellationToken cancellationToken = default)
    {
        if (dashboardType == DashboardTypes.Category)
        {
            var category = await _rmpDbContext.CategoryPermissions.AsNoTracking()
                .FirstOrDefaultAsync(x => x.DashboardCategoryId == id && x.RoleId == userRoleId, cancellationToken);
            
            return category
                .ToErrorOr()
                .Then<Success>(permission =>
                {
                    if (permission == null)
                    {
                        return Error.NotFound(
                            "General.NotFound",
                            $"No permission found for CategoryId {id} and RoleId {userRoleId}.");
                    }
                    return Result.Success;
                });
        }
        
        if (dashboardType == DashboardTypes.Dashboard)
        {
            var dashboard = await _rmpDbContext.DashboardPermissions.AsNoTracking()
                .FirstOrDefaultAsync(x => x.DashboardId == id && x.RoleId == userRoleId, cancellationToken);
            
            return dashboard
                .ToErrorOr()
                .Then<Success>(permission =>
                {
                    if (permission == null)
                    {
                        return Error.NotFound(
                            "General.NotFound",
                            $"No permission found for DashboardId {id} and RoleId {userRoleId}.");
                    }
                    return Result.Success;
                });
        }
        
        // Reached only when dashboardType is neither Category nor Dashboard, so the caller gets an
        // error instead of a silent success.
        return Error.Failure(
            "General.Failure",
            $"DashboardType {dashboardType} not supported.");
    }

    public async Task<ErrorOr<Success>> CreateOrUpdateAsync(string userName, PermissionDto permission, CancellationToken cancellationToken = default)
    {
        // DashboardCategoryId is checked first, so a DTO with both ids set is saved as a category
        // permission only.
        if (permission.DashboardCategoryId.HasValue)
        {
            return await CreateOrUpdateCategoryPermissionAsync(userName, permission, cancellationToken);
        }
        
        if (permission.DashboardId.HasValue)
        {
            return await CreateOrUpdateDashboardPermissionAsync(userName, permission, cancellationToken);
        }
        
        // A DTO with neither id set is not written at all, yet still reports success here. The
        // batch method treats the same case as a validation error.
        return Result.Success;
    }
    
    /// <summary>
    /// The null and empty checks run before any transaction is opened, so bad input never reaches
    /// the database.
    /// </summary>
    public async Task<ErrorOr<Success>> CreateOrUpdateBatchAsync(string userName, IEnumerable<PermissionDto> permissions, CancellationToken cancellationToken = default)
    {
        if (permissions == null)
        {
            return Error.Validation("Permissions.Null", "The permissions collection cannot be null.");
        }

        if (!permissions.Any())
        {
            return Error.Validation("Permissions.Empty", "The permissions collection cannot be empty.");
        }

        // Items are processed in order. The first error result is returned from the lambda at
        // once, and later items are not attempted.
        return await TransactionContextAsync(_rmpDbContext, async () =>
        {
            foreach (var permission in permissions)
            {
                ErrorOr<Success> result;

                if (permission.DashboardCategoryId.HasValue)
                {
                    result = await CreateOrUpdateCategoryPermissionAsync(userName, permission, cancellationToken);
                }
                else if (permission.DashboardId.HasValue)
                {
                    result = await CreateOrUpdateDashboardPermissionAsync(userName, permission, cancellationToken);
                }
                else
                {
                    result = Error.Validation(
                        "General.Validation",
                        "Permission must have either DashboardCategoryId or DashboardId defined.");
                }

                if (result.IsError)
                {
                  return result;
                }
            }

            return Result.Success;
        }, cancellationToken, ErrorType.Unexpected);
    }

    /// <summary>
    /// Permission.Id above zero means "update this existing row"; zero or a negative id means
    /// "insert a new row". For example, Id 7 loads row 7 or returns NotFound, while Id 0 creates a
    /// new entity.
    /// </summary>
    private async Task<ErrorOr<Success>> CreateOrUpdateCategoryPermissionAsync(string userName, PermissionDto permission, CancellationToken cancellationToken = default)
    {
        CategoryPermission? entity = null;
        
        if (permission.Id > 0)
        {
            // The row is read untracked, so the Update call below must attach it and mark it
            // modified before SaveChangesAsync writes it.
            entity = await _rmpDbContext.CategoryPermissions.AsNoTracking()
                .FirstOrDefaultAsync(x => x.Id == permission.Id, cancellationToken);

            if (entity == null)
            {
                return Error.NotFound(
                    "General.NotFound",
                    $"Category Permission with Id {permission.Id} not found.");
            }
        }

        if (entity == null)
        {
            // Only the insert path needs DashboardCategoryId. An update keeps whatever the
            // FromCategoryTypeDto overload leaves on the loaded entity.
            if (!permission.DashboardCategoryId.HasValue)
            {
                 return Error.Validation("General.Validation", "DashboardCategoryId must be provided for Category Permission.");
            }

            entity = permission.FromCategoryTypeDto();
            entity.CreatedBy = userName;
            entity.CreatedTime = DateTime.UtcNow;
            entity.UpdatedBy = userName;
            // UpdatedTime copies CreatedTime instead of reading the clock again, so a freshly
            // inserted row has identical creation and update stamps.
            entity.UpdatedTime = entity.CreatedTime;

            await _rmpDbContext.CategoryPermissions.AddAsync(entity, cancellationToken);
        }
        else
        {
            // The loaded entity is passed to the FromCategoryTypeDto overload. Only the Updated
            // fields are stamped here; CreatedBy and CreatedTime are left as loaded.
            permission.FromCategoryTypeDto(entity);
            entity.UpdatedBy = userName;
            entity.UpdatedTime = DateTime.UtcNow;

            _rmpDbContext.CategoryPermissions.Update(entity);
        }

        // Saving here commits each permission as its own unit. Within a batch, this means one save
        // per item inside the surrounding transaction.
        await _rmpDbContext.SaveChangesAsync(cancellationToken);
        return Result.Success;
    }

    /// <summary>
    /// Mirrors the category helper on the DashboardPermissions table: an Id above zero must match
    /// an existing row, otherwise a new row is built, and a new row needs DashboardId.
    /// </summary>
    private async Task<ErrorOr<Success>> CreateOrUpdateDashboardPermissionAsync(string userName, PermissionDto permission, CancellationToken cancellationToken = default)
    {
        DashboardPermission? entity = null;

        if (permission.Id > 0)
        {
            entity = await _rmpDbContext.DashboardPermissions.AsNoTracking()
                .FirstOrDefaultAsync(x => x.Id == permission.Id, cancellationToken);

             if (entity == null)
            {
                return Error.NotFound(
                    "General.NotFound",
                    $"Dashboard Permission with Id {permission.Id} not found.");
            }
        }

        if (entity == null)
        {
            if (!permission.DashboardId.HasValue)
            {
                 return Error.Validation("General.Validation", "DashboardId must be provided for Dashboard Permission.");
            }

            entity = permission.FromDashboardTypeDto();
            entity.CreatedBy = userName;
            entity.CreatedTime = DateTime.UtcNow;
            entity.UpdatedBy = userName;
            // Both timestamps share one DateTime.UtcNow reading, so the new row starts with equal
            // created and updated times.
            entity.UpdatedTime = entity.CreatedTime;

            await _rmpDbContext.DashboardPermissions.AddAsync(entity, cancellationToken);
        }
        else
        {
            // The untracked entity is passed to the FromDashboardTypeDto overload, stamped, and
            // attached by Update, so the save writes it as modified.
            permission.FromDashboardTypeDto(entity);
            entity.UpdatedBy = userName;
            entity.UpdatedTime = DateTime.UtcNow;

            _rmpDbContext.DashboardPermissions.Update(entity);
        }

        await _rmpDbContext.SaveChangesAsync(cancellationToken);
        return Result.Success;
    }

    /// <summary>
    /// Here id is the permission row's own Id, not a dashboard or category id, and the type decides
    /// which table is searched.
    /// </summary>
    public async Task<ErrorOr<Deleted>> DeleteAsync(int id, DashboardTypes type, CancellationToken cancellationToken = default)
    {
        if (type == DashboardTypes.Category)
        {
            return await DeleteCategoryPermissionAsync(id, cancellationToken);
        }
        else if (type == DashboardTypes.Dashboard)
        {
            return await DeleteDashboardPermissionAsync(id, cancellationToken);
        }

        // For any DashboardTypes value other than Category or Dashboard, nothing is removed, yet
        // Deleted is still returned.
        return Result.Deleted;
    }

    private async Task<ErrorOr<Deleted>> DeleteCategoryPermissionAsync(int id, CancellationToken cancellationToken = default)
    {
        // The row is loaded with tracking, so Remove marks this same instance as deleted and
        // SaveChangesAsync issues the delete.
        var entity = await _rmpDbContext.CategoryPermissions
            .FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

        if (entity == null)
        {
            return Error.NotFound(
                "General.NotFound",
                $"Category Permission with Id {id} not found.");
        }

        _rmpDbContext.CategoryPermissions.Remove(entity);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Deleted;
    }

    private async Task<ErrorOr<Deleted>> DeleteDashboardPermissionAsync(int id, CancellationToken cancellationToken = default)
    {
        // Same lookup-then-remove sequence as the category delete; a missing Id gives NotFound
        // before anything is saved.
        var entity = await _rmpDbContext.DashboardPermissions
            .FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

        if (entity == null)
        {
            return Error.NotFound(
                "General.NotFound",
                $"Dashboard Permission with Id {id} not found.");
        }

        _rmpDbContext.DashboardPermissions.Remove(entity);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Deleted;
    }
}
