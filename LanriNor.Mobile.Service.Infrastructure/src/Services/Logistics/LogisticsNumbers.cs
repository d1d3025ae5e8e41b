using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using DomainActionState = LanriNor.Mobile.Service.Domain.Models.Actions.ActionState;

namespace LanriNor.Mobile.Service.Infrastructure.Services.Logistics;

/// <summary>
/// Account type numbers (Accounts.AccountTypeNr) the analysis queries compare with.
/// </summary>
internal static class AccountType
{
    public const int INTERNAL = (int)CostCenterTypes.Stock;
    public const int IN = (int)CostCenterTypes.Orders;
    public const int CUSTOMER = (int)CostCenterTypes.Outflow;
}

/// <summary>
/// Action states (Actions.State) as TransactionService writes them.
/// </summary>
internal static class ActionState
{
    public const short AVAILABLE = (short)DomainActionState.Done;
    public const short ORDERED = (short)DomainActionState.Planned;
    public const short ISSUED = (short)DomainActionState.Active;
}
