/*
 * Exposes read-only, no-tracking queries over account types, either shaped by OData options or
 * filtered to a single Nr.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

internal class CostCenterTypeRepository(WTDataDbContext wtDataContext) : ICostCenterTypeRepository
{
    private readonly WTDataDbContext _dbContext = wtDataContext;

    public ODataResult GetCostCenterTypes(ODataQueryOptions<AccountType> options)
        => options.Query(_dbContext.AccountTypes.AsNoTracking());

    /// <summary>
    /// An unknown id yields an empty query result, not an error.
    /// </summary>
    public IQueryable<AccountType> GetCostCenterType(int id)
        => _dbContext.AccountTypes.AsNoTracking().Where(x => x.Nr == id);
}
