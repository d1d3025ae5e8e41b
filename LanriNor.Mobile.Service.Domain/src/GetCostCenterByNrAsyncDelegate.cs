/*
 * Asynchronously fetches the cost center for a number; the declared result is non-nullable.
 */
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models.CostCenters;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<CostCenter> GetCostCenterByNrAsyncDelegate(
    CostCenterNr nr,
    CancellationToken cancellationToken);
