/*
 * Gives read-only access to Rcstate rows in WTDataDbContext. Both methods build on Rcstates with
 * change tracking off and save nothing.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class RcstateRepository : IRcstateRepository
{
    private readonly WTDataDbContext _wtDataContext;

    public RcstateRepository(WTDataDbContext wtDataContext)
    {
        _wtDataContext = wtDataContext;
    }

    /// <summary>
    /// Applies the request's OData options to the untracked Rcstates query, so filtering and paging
    /// are translated into the database query.
    /// </summary>
    public ODataResult GetRCStates(ODataQueryOptions<Rcstate> options)
    {
        var rcStates = _wtDataContext.Rcstates
            .AsNoTracking();

        return options.Query(rcStates);
    }

    /// <summary>
    /// Returns an unexecuted query filtered on Id, which yields zero or one matching row or more;
    /// the caller decides how to run it.
    /// </summary>
    public IQueryable<Rcstate> GetRCState(int id)
    {
        return _wtDataContext.Rcstates
            .AsNoTracking()
            .Where(x => x.Id == id);
    }
}
