/*
 * Data access for the older dashboard model, working on categories, their dashboards and the
 * widget items inside each dashboard through one EF Core context. Reads run untracked, while the
 * create-or-update methods load or add tracked entities, copy the incoming DTO fields onto them
 * and save. Each write ends with its own SaveChangesAsync call. Missing rows come back as a
 * General.Failure error rather than an exception. Dashboards can also be queried directly with
 * OData options.
 */
using System.Linq.Expressions;

using ErrorOr;

using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

/// <summary>
/// The whole repository is marked obsolete, so every caller gets a compiler warning.
/// </summary>
[Obsolete("This repository is using old Dashboard model.")]
internal class DashboardRepositoryV1 : IDashboardRepositoryV1
{
    /// <summary>
    /// This one context is shared by all the methods, and each write saves through it.
    /// </summary>
    private readonly WTRmpDbContext _rmpDbContext;

    public DashboardRepositoryV1(WTRmpDbContext rmpDbContext)
    {
        _rmpDbContext = rmpDbContext;
    }

    public async Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default)
    {
        // The full category, dashboard and item graph is loaded into memory first. AsQueryable
        // then runs the DTO projection as in-memory LINQ rather than as SQL.
        return await ErrorOrFactory.FromAsync(
            (await _rmpDbContext.DashboardCategoriesV1
                .AsNoTracking()
                .Include(x => x.Dashboards)
                .ThenInclude(x => x.DashboardItems)
                .ToArrayAsync(cancellationToken))
            .AsQueryable()
            .Select(x => new DashboardCategoryDto
            {
                Id = x.Id,
                Name = x.Name,
                Description = x.Description,
                Color = x.Color,
                DefaultDashboardId = x.DefaultDashboardId,
                Order = x.Order,
                Dashboards = x.Dashboards.Select(x => new DashboardDto
                {
                    Id = x.Id,
                    Name = x.Name,
                    Description = x.Description,
                    Order = x.Order,
                    Configuration = x.Configuration,
                    DashboardItems = x.DashboardItems.Select(x => new DashboardItemDto
                    {
                        Id = x.Id,
                        Name = x.Name,
                        Configuration = x.Configuration,
                        WidgetGuid = x.WidgetGuid,
                        WidgetConfiguration = x.WidgetConfiguration
                    }).ToList()
                }).ToList()
            })
            .AsEnumerable());
    }

    public async Task<ErrorOr<int>> CreateOrUpdateCategoryAsync(string userName,
        NewDashboardCategoryDto dashboardCategory,
        int? id,
        CancellationToken cancellationToken = default)
    {
        DashboardCategory? category;

        // Any id that is null, zero or negative means create. For example, 0 or -3 both add a new
        // category.
        if (!id.HasValue || id.Value <= 0)
        {
            category = new DashboardCategory
            {
                CreatedBy = userName,
                CreatedTime = DateTime.Now
            };

            // The new category is added before its fields are set. Because the context tracks it,
            // the values assigned below are still part of the insert.
            _rmpDbContext.DashboardCategoriesV1.Add(category);
        }
        else
        {
            category = await _rmpDbContext.DashboardCategoriesV1.FirstOrDefaultAsync(x => x.Id == id.Value, cancellationToken);
        }

        // This can only be null in the update branch, when no category has the given id.
        if (category is null)
        {
            return Error.Failure("General.Failure", "Category is not found");
        }

        category.Name = dashboardCategory.Name;
        category.Description = dashboardCategory.Description;
        category.Color = dashboardCategory.Color;
        category.Order = dashboardCategory.Order;
        category.DefaultDashboardId = dashboardCategory.DefaultDashboardId;
        category.UpdatedBy = userName;
        category.UpdatedTime = DateTime.Now;
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        // The Id is read after SaveChangesAsync, so a new category returns the key it was given on
        // insert.
        return category.Id;
    }

    public async Task<ErrorOr<int>> CreateOrUpdateDashboardAsync(string userName,
        int categoryId, NewDashboardDto newDashboard,
        int? dashboardId,
        CancellationToken cancellationToken = default)
    {
        // The category is looked up first, so a bad categoryId fails before any dashboard is added
        // or changed.
        DashboardCategory? category = await _rmpDbContext.DashboardCategoriesV1
            .FirstOrDefaultAsync(x => x.Id == categoryId, cancellationToken);

        if (category is null)
        {
            return Error.Failure("General.Failure", "Category is not found");
        }

        Dashboard? dashboard;

        // This uses the same rule as for categories: a null or non-positive dashboardId creates a
        // new dashboard.
        if (!dashboardId.HasValue || dashboardId.Value <= 0)
        {
            Dashboard newItem = new Dashboard
            {
                CreatedBy = userName,
                CreatedTime = DateTime.Now
            };

            await _rmpDbContext.DashboardsV1.AddAsync(newItem, cancellationToken);

            dashboard = newItem;
        }
        else
        {
            // The items are included here so that the RemoveRange below can delete every existing
            // item of this dashboard.
            dashboard = await _rmpDbContext.DashboardsV1.Include(x => x.DashboardItems)
                .FirstOrDefaultAsync(x => x.Id == dashboardId.Value, cancellationToken);
        }

        if (dashboard is null)
        {
            return Error.Failure("General.Failure", "Dashboard is not found");
        }

        dashboard.DashboardCategory = category;
        dashboard.Name = newDashboard.Name;
        dashboard!.Description = newDashboard.Description;
        dashboard.Configuration = newDashboard.Configuration;
        dashboard.Order = newDashboard.Order;
        dashboard.UpdatedBy = userName;
        dashboard.UpdatedTime = DateTime.Now;

        // The old items are deleted and the list is rebuilt from the request, so the saved items
        // match the incoming list exactly.
        _rmpDbContext.DashboardItemsV1.RemoveRange(dashboard.DashboardItems);

        dashboard.DashboardItems = newDashboard.DashboardItems.Select(x => new DashboardItem
        {
            Id = x.Id < 0 ? 0 : x.Id,
            Name = x.Name,
            Configuration = x.Configuration,
            WidgetGuid = x.WidgetGuid,
            WidgetConfiguration = x.WidgetConfiguration
        }).ToList();

        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return dashboard.Id;
    }

    public async Task<ErrorOr<Success>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default)
    {
        // The row is read without tracking. Remove then attaches it and marks it deleted, so
        // SaveChangesAsync issues the delete.
        DashboardCategory? category = await _rmpDbContext.DashboardCategoriesV1.AsNoTracking().FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

        if (category is null)
        {
            return Error.Failure("General.Failure", "Category is not found");
        }

        _rmpDbContext.DashboardCategoriesV1.Remove(category);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Success;
    }

    public async Task<ErrorOr<Success>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default)
    {
        // This follows the same untracked lookup, then Remove and save, as DeleteCategoryAsync.
        Dashboard? dashboard = await _rmpDbContext.DashboardsV1.AsNoTracking().FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

        if (dashboard is null)
        {
            return Error.Failure("General.Failure", "Dashboard is not found");
        }

        _rmpDbContext.DashboardsV1.Remove(dashboard);
        await _rmpDbContext.SaveChangesAsync(cancellationToken);

        return Result.Success;
    }

    public ODataResult GetDashboards(ODataQueryOptions<Dashboard> options)
    {
        // The OData options are applied to the untracked dashboard set, so their filtering and
        // paging work on that set.
        return options.Query(_rmpDbContext.DashboardsV1.AsNoTracking());
    }
}
