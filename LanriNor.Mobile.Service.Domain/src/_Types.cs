using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using LanriNor.Mobile.Service.Domain.Models.Actions;
using LanriNor.Mobile.Service.Domain.Models.Logistics;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.Domain;

/// <summary>
/// Delegate for executing a transact as a composable workflow.
/// All external dependencies are injected as parameters.
/// </summary>
public delegate Task<Result<Tid, TransactError>> TransactFlowDelegateAsync(
    GetCostCenterByNrAsyncDelegate getCostCenterByNr,
    GetUnderCorrectionCostCenterNameDelegate getUnderCorrectionCostCenterName,
    GetSpentCostCenterNameDelegate getSpentCostCenterName,
    GetOrCreateCostCenterDelegateAsync getOrCreateCostCenter,
    GetSitePartDelegateAsync getSitePart,
    GetActionAsyncDelegate getAction,
    DoTransactDelegate doTransact,
    SaveNewActionsDelegateAsync saveNewActions,
    SaveSitePartsDelegateAsync saveSiteParts,
    CancellationToken cancellationToken);
