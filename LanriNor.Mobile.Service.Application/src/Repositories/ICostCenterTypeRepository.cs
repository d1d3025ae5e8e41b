/*
 * Read-only access to cost center types as AccountType entities, through an OData listing or an
 * id-filtered query.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    public interface ICostCenterTypeRepository
    {
        ODataResult GetCostCenterTypes(ODataQueryOptions<AccountType> options);

        IQueryable<AccountType> GetCostCenterType(int id);
    }
}
