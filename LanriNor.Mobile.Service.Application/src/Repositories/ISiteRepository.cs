/*
 * Reads and maintains sites: OData listing, a deferred query for one site, and create, update and
 * delete. It also links roles to sites and unlinks them. Writes take the Site entity itself rather
 * than a DTO.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ISiteRepository
{
    ODataResult GetSites(ODataQueryOptions<Site> options);

    IQueryable<Site> GetSite(int id);

    /// <summary>
    /// Success carries a nullable int, so callers must allow for no id being returned.
    /// </summary>
    Task<ErrorOr<int?>> CreateSiteAsync(Site site, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> UpdateSiteAsync(Site site, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> DeleteSiteAsync(int nr, CancellationToken cancellationToken);

    /// <summary>
    /// A role-site link is identified only by the pair of site number and role number; both calls
    /// need the same pair.
    /// </summary>
    Task<ErrorOr<Success>> CreateRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> DeleteRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken);
}
