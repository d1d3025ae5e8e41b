/*
 * Gives read-only access to the ActionTypes set, either through caller-supplied OData query
 * options or filtered by Nr, without change tracking.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class TransactionTypeRepository : ITransactionTypeRepository
{
    private readonly WTDataDbContext _dbContext;

    public TransactionTypeRepository(WTDataDbContext wtDataContext)
    {
        _dbContext = wtDataContext;
    }

    public ODataResult GetTransactionTypes(ODataQueryOptions<ActionType> options)
    {
        return options.Query(
            _dbContext.ActionTypes.AsNoTracking());
    }

    public IQueryable<ActionType> GetTransactionType(int id)
    {
        // Returns a deferred query, not a result: it runs only when the caller enumerates it, and
        // yields an empty sequence when no row has that Nr.
        return _dbContext.ActionTypes.AsNoTracking().Where(x => x.Nr == id);
    }
}
