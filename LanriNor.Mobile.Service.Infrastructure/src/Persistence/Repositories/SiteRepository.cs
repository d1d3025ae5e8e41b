/*
 * Reads and writes sites and their links to user roles through one EF Core context, returning
 * ErrorOr results for expected failures. Each write first runs a guard, EnsureSiteExist or
 * SiteNameMustBeUnique, that turns a lookup into success or a Conflict error. MatchFirstAsync then
 * runs the write only on success and otherwise passes the first error through unchanged. Every
 * successful write ends with its own SaveChangesAsync.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class SiteRepository(WTDataDbContext wtDataContext) : ISiteRepository
{
    private readonly WTDataDbContext _wtDataContext = wtDataContext;

    /// <summary>
    /// Applies the caller's OData options to an untracked site set, so filtering and paging are
    /// composed before the query reaches the database.
    /// </summary>
    public ODataResult GetSites(ODataQueryOptions<Site> options)
    {
        return options.Query(_wtDataContext.Sites.AsNoTracking());
    }

    /// <summary>
    /// Returns a deferred query rather than an entity, so an unknown id yields an empty sequence,
    /// not an error.
    /// </summary>
    public IQueryable<Site> GetSite(int id)
    {
        return _wtDataContext.Sites.AsNoTracking().Where(x => x.Nr == id);
    }

    public async Task<ErrorOr<int?>> CreateSiteAsync(Site site, CancellationToken cancellationToken)
    {
        // A name already in use becomes a Conflict; otherwise the lambda allocates a number and
        // inserts the site.
        return await SiteNameMustBeUnique(await _wtDataContext.Sites.AnyAsync(x => x.Name == site.Name, cancellationToken))
            .MatchFirstAsync<ErrorOr<int?>>(async _ =>
            {
                var siteNrs = await _wtDataContext.Sites.Select(x => x.Nr).ToListAsync(cancellationToken);
                // The new number is one above the highest existing one: numbers 1, 2 and 5 give 6,
                // and an empty table gives 1.
                var nextNr = (siteNrs.Count > 0 ? siteNrs.Max() : 0) + 1;

                var newItem = new Site
                {
                    Nr = nextNr,
                    Name = site.Name
                };

                await _wtDataContext.AddAsync(newItem, cancellationToken);
                await _wtDataContext.SaveChangesAsync(cancellationToken);

                return (int?)newItem.Nr;
            }, async error => await Task.FromResult(error));
    }

    public async Task<ErrorOr<Success>> UpdateSiteAsync(Site site, CancellationToken cancellationToken)
    {
        // The site is loaded without AsNoTracking so that changing its Name below is detected and
        // written by SaveChangesAsync.
        return await EnsureSiteExist(await _wtDataContext.Sites.FirstOrDefaultAsync(x => x.Nr == site.Nr, cancellationToken))
            .MatchFirstAsync<ErrorOr<Success>>(
                async existingSite => await SiteNameMustBeUnique(await _wtDataContext.Sites.AnyAsync(x => x.Nr != site.Nr && x.Name == site.Name, cancellationToken: cancellationToken))
                    .MatchFirstAsync<ErrorOr<Success>>(async _ =>
                    {
                        existingSite.Name = site.Name;

                        await _wtDataContext.SaveChangesAsync(cancellationToken);
                        return Result.Success;
                    }, async error => await Task.FromResult(error)),
                async error => await Task.FromResult(error));

    }

    public async Task<ErrorOr<Success>> DeleteSiteAsync(int nr, CancellationToken cancellationToken)
    {
        var site = await _wtDataContext.Sites.FirstOrDefaultAsync(x => x.Nr == nr, cancellationToken);

        return await EnsureSiteExist(site)
            .MatchFirstAsync<ErrorOr<Success>>(async _ =>
            {
                // A site still linked to any user role is refused rather than deleted, leaving the
                // links intact.
                if (await _wtDataContext.SiteUserRoleLinks.AnyAsync(x => x.SiteNr == nr, cancellationToken))
                {
                    return Error.Conflict("General.Conflict", "Site is used by user role.");
                }

                // site cannot be null here because EnsureSiteExist only reaches this lambda for a
                // non-null value.
                _wtDataContext.Sites.Remove(site!);
                await _wtDataContext.SaveChangesAsync(cancellationToken);

                return Result.Success;
            }, async error => await Task.FromResult(error));
    }

    public async Task<ErrorOr<Success>> CreateRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken)
    {
        return await EnsureSiteExist(await _wtDataContext.Sites.FirstOrDefaultAsync(x => x.Nr == siteNr, cancellationToken))
            .MatchFirstAsync<ErrorOr<Success>>(async _ =>
            {
                // The role must exist and the pair must not already be linked; both failures are
                // Conflict, not NotFound.
                if ((await _wtDataContext.AppUserRoles.FirstOrDefaultAsync(x => x.UserRoleId == roleNr, cancellationToken)) == null)
                {
                    return Error.Conflict("General.Conflict", "User role is not found.");
                }

                if ((await _wtDataContext.SiteUserRoleLinks.FirstOrDefaultAsync(x => x.UserRoleId == roleNr && x.SiteNr == siteNr, cancellationToken)) != null)
                {
                    return Error.Conflict("General.Conflict", "Site is already assigned to user role.");
                }

                await _wtDataContext.AddAsync(new SiteUserRoleLink
                {
                    SiteNr = siteNr,
                    UserRoleId = roleNr
                }, cancellationToken);

                await _wtDataContext.SaveChangesAsync(cancellationToken);

                return Result.Success;
            }, async error => await Task.FromResult(error));
    }

    public async Task<ErrorOr<Success>> DeleteRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken)
    {
        return await EnsureSiteExist(await _wtDataContext.Sites.FirstOrDefaultAsync(x => x.Nr == siteNr, cancellationToken))
            .MatchFirstAsync<ErrorOr<Success>>(async _ =>
            {
                // Looks up the exact site and role pair; a missing link is a Conflict rather than
                // a silent success.
                var siteUserRoleLink = await _wtDataContext.SiteUserRoleLinks.FirstOrDefaultAsync(
                    x => x.UserRoleId == roleNr && x.SiteNr == siteNr, cancellationToken);
                if (siteUserRoleLink == null)
                {
                    return Error.Conflict("General.Conflict", "User role is not assigned to the site");
                }

                _wtDataContext.Remove(siteUserRoleLink);

                await _wtDataContext.SaveChangesAsync(cancellationToken);

                return Result.Success;
            }, async error => await Task.FromResult(error));
    }

    private static ErrorOr<T> EnsureSiteExist<T>(T? value)
    {
        // Any null lookup result becomes the same site-not-found Conflict; a non-null value is
        // wrapped as success for MatchFirstAsync.
        if (value is null)
        {
            return Error.Conflict("General.Conflict", "Site is not found.");
        }
        else
        {
            return value.ToErrorOr();
        }
    }

    private static ErrorOr<string> SiteNameMustBeUnique(bool isUnique)
        => isUnique ? Error.Conflict("General.Conflict", "Site name must be unique") : string.Empty;
}
