/*
 * Builds a query of site-part rows for one part id, optionally narrowed to one site number;
 * nothing runs until the caller enumerates it.
 */
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class SitePartRepository(WTDataDbContext dbContext) : ISitePartRepository
{
    private readonly WTDataDbContext _dbContext = dbContext;

    public IQueryable<SitePart> GetSiteParts(int partId, int? siteNr = null)
    {
        return _dbContext.SiteParts
            .Where(sp => siteNr == null || siteNr.Value == sp.SiteNr)
            .Where(sp => sp.PartId == partId);
    }
}
