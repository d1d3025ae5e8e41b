/*
 * Returns a deferred query of site parts for a part id, optionally narrowed by site number.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ISitePartRepository
{
    IQueryable<SitePart> GetSiteParts(int partId, int? siteNr = default);
}
