/*
 * Reads action types from WTDataDbContext without change tracking: the whole set is passed to the
 * OData query options to produce an ODataResult, or a single entry is looked up by its Nr.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class ActionTypeRepository : IActionTypeRepository
{
    private readonly WTDataDbContext _dbContext;

    public ActionTypeRepository(WTDataDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public ODataResult GetActionTypes(ODataQueryOptions<ActionType> options)
    {
        return options.Query(_dbContext.ActionTypes.AsNoTracking());
    }

    /// <summary>
    /// The query is deferred: it runs when the caller enumerates it, and it is empty if no row has
    /// that Nr.
    /// </summary>
    public IQueryable<ActionType> GetActionType(int id)
    {
        return _dbContext.ActionTypes.AsNoTracking()
            .Where(x => x.Nr == id);
    }
}
