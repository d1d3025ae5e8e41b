/*
 * Cost centers are handled as Account entities: the OData listing and single lookup return
 * Account, while writes take CostCenterDto.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    public interface ICostCenterRepository
    {
        ODataResult GetCostCenters(ODataQueryOptions<Account> options);

        /// <summary>
        /// Returns a query rather than a loaded entity, so callers enumerate it to get the match.
        /// </summary>
        IQueryable<Account> GetCostCenter(int id);

        Task<ErrorOr<int?>> CreateCostCenter(CostCenterDto costCenter, CancellationToken cancellationToken);

        Task<ErrorOr<Success>> UpdateCostCenter(CostCenterDto costCenter, CancellationToken cancellationToken);

        Task<ErrorOr<Success>> DeleteCostCenter(int nr, CancellationToken cancellationToken);
    }
}
