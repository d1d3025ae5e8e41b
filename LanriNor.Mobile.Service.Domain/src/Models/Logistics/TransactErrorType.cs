/*
 * Names the failure kinds a transact can report, each with an explicit number from zero.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public enum TransactErrorType
{
    TransactionIsNotSupportted = 0,
    StockIsTooLow = 1,
    SitePartNotFound = 2,
    UserNameIsNotValid = 3,
    CostCenterDoesNotExist = 4,
    GetOrCreateCostCenterError = 5,
    ActionNotFound = 6,
    ReceiveFailed = 7,
    DtoError = 8
}
