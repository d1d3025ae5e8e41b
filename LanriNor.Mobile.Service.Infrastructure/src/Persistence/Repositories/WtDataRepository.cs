/*
 * Reads the WtData record from the data context without change tracking, returning null when the
 * table holds no rows.
 */
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class WtDataRepository : IWtDataRepository
{
    private readonly WTDataDbContext _wtDataContext;

    public WtDataRepository(WTDataDbContext wtDataContext)
    {
        _wtDataContext = wtDataContext;
    }

    /// <summary>
    /// Get WtData record, implementations should ensure only one record is returned
    /// </summary>
    public async Task<WtData?> GetWTDataAsync(CancellationToken cancellationToken = default)
    {
        // No ordering is applied, so if several rows exist the one returned is whichever the
        // database yields first; the token lets callers cancel the query.
        return await _wtDataContext.Wtdata.AsNoTracking().FirstOrDefaultAsync(cancellationToken);
    }
}
