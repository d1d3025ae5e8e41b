/*
 * Reads and writes dashboard categories and dashboards through the WTRmpDbContext. It converts
 * entities to and from DTOs and reports missing or duplicate records as ErrorOr values instead of
 * throwing. Lookups, creates and updates key on the Guid UniqueId, while deletes key on the
 * integer Id. Creates and updates stamp the caller's userName and a UTC time into the audit
 * fields, and each write method ends with its own SaveChangesAsync call, so every method is a
 * separate unit of work on the shared context.
 */
using ErrorOr;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Infrastructure;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

/// <summary>
/// Holds only the injected context and keeps no state of its own, but the context's change tracker
/// is shared by every method called on the instance.
/// </summary>
internal class DashboardRepositoryV2 : IDashboardRepositoryV2
{
    private readonly WTRmpDbContext _rmpDbContext;

    public DashboardRepositoryV2(WTRmpDbContext rmpDbContext)
    {
        _rmpDbContext = rmpDbContext;
    }

    public async Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default)
    {
        // Loaded with tracking, unlike the single-item reads, and with each category's Dashboards
        // included for ToDto; an empty table yields an empty sequence, not an error.
        var categories = await _rmpDbContext.DashboardCategories
            .Include(c => c.Dashboards)
            .ToListAsync(cancellationToken);

        return categories.Select(c => c.ToDto()).ToErrorOr();
    }

    public async Task<ErrorOr<DashboardCategoryDto>> GetCategoryByUniqueIdAsync(Guid uniqueId, CancellationToken cancellationToken = default)
    {
        var category = await _rmpDbContext.DashboardCategories
            .AsNoTracking()
            .Include(c => c.Dashboards)
            .FirstOrDefaultAsync(x => x.UniqueId == uniqueId, cancellationToken);

        if (category is null)
        {
            // A missing UniqueId becomes a NotFound error value rather than an exception, and
            // callers inspect it on the ErrorOr result.
            return Error.NotFound(description: $"Category with UniqueId {uniqueId} not found.");
        }

        return category.ToDto();
    }

    public async Task<ErrorOr<DashboardDto>> GetDashboardByUniqueIdAsync(Guid uniqueId, CancellationToken cancellationToken = default)
    {
        var dashboard = await _rmpDbContext.Dashboards
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.UniqueId == uniqueId, cancellationToken);

        if (dashboard is null)
        {
            return Error.NotFound(description: $"Dashboard with UniqueId {uniqueId} not found.");
        }

        return dashboard.ToDto();
    }

    public async Task<ErrorOr<Created>> CreateCategoryAsync(string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default)
    {
        // The duplicate check is a read on UniqueId only; a match returns Conflict and nothing is
        // added.
        var exists = await _rmpDbContext.DashboardCategories
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.UniqueId == dashboardCategory.UniqueId, cancellationToken);

        if (exists is not null)
        {
            return Error.Conflict(description: $"Category with UniqueId {dashboardCategory.UniqueId} already exists.");
        }

        var entity = dashboardCategory.FromDto();
        entity.CreatedBy = userName;
        entity.CreatedTime = DateTime.UtcNow;
        entity.UpdatedBy = userName;
        // Copying CreatedTime instead of calling DateTime.UtcNow again keeps both stamps identical
        // on a new row.
        entity.UpdatedTime = entity.CreatedTime;

        await _rmpDbContext.DashboardCategories.AddAsync(entity, cancellationToken);
        // Created is returned only after this save completes; a failing save throws out of the
        // method instead of producing an error value.
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Created;
    }

    public async Task<ErrorOr<Created>> CreateDashboardAsync(string userName, DashboardDto dashboard, CancellationToken cancellationToken = default)
    {
        var exists = await _rmpDbContext.Dashboards
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.UniqueId == dashboard.UniqueId, cancellationToken);

        if (exists is not null)
        {
            return Error.Conflict(description: $"Dashboard with UniqueId {dashboard.UniqueId} already exists.");
        }

        var entity = dashboard.FromDto();
        entity.CreatedBy = userName;
        entity.CreatedTime = DateTime.UtcNow;
        entity.UpdatedBy = userName;
        entity.UpdatedTime = entity.CreatedTime;

        await _rmpDbContext.Dashboards.AddAsync(entity, cancellationToken);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Created;
    }

    public async Task<ErrorOr<Updated>> UpdateCategoryAsync(string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default)
    {
        // Loaded with tracking so the context detects the changes made below.
        var entity = await _rmpDbContext.DashboardCategories
            .FirstOrDefaultAsync(x => x.UniqueId == dashboardCategory.UniqueId, cancellationToken);

        if (entity is null)
        {
            return Error.NotFound(description: $"Category with UniqueId {dashboardCategory.UniqueId} not found.");
        }

        dashboardCategory.FromDto(entity);
        // The audit fields are set after the mapping call, so these are the values saved whatever
        // that call writes.
        entity.UpdatedBy = userName;
        entity.UpdatedTime = DateTime.UtcNow;

        // Update marks the entity and all its properties as modified, so every column is written,
        // not only the changed ones.
        _rmpDbContext.DashboardCategories.Update(entity);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Updated;
    }

    public async Task<ErrorOr<Updated>> UpdateDashboardAsync(string userName, DashboardDto dashboard, CancellationToken cancellationToken = default)
    {
        var entity = await _rmpDbContext.Dashboards
            .FirstOrDefaultAsync(x => x.UniqueId == dashboard.UniqueId, cancellationToken);

        if (entity is null)
        {
            return Error.NotFound(description: $"Dashboard with UniqueId {dashboard.UniqueId} not found.");
        }

        dashboard.FromDto(entity);
        entity.UpdatedBy = userName;
        entity.UpdatedTime = DateTime.UtcNow;

        _rmpDbContext.Dashboards.Update(entity);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Updated;
    }

    public async Task<ErrorOr<Deleted>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default)
    {
        // Deletes look up by the integer Id, not the UniqueId used elsewhere in this class; Remove
        // attaches the untracked copy and marks it Deleted for the save.
        var entity = await _rmpDbContext.DashboardCategories
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

        if (entity is null)
        {
            return Error.NotFound(description: $"Category with Id {id} not found.");
        }

        _rmpDbContext.DashboardCategories.Remove(entity);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Deleted;
    }

    public async Task<ErrorOr<Deleted>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default)
    {
        // Same pattern as category deletion: a missing Id gives NotFound, otherwise the row is
        // removed in one save.
        var entity = await _rmpDbContext.Dashboards
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

        if (entity is null)
        {
            return Error.NotFound(description: $"Dashboard with Id {id} not found.");
        }

        _rmpDbContext.Dashboards.Remove(entity);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Deleted;
    }
}
