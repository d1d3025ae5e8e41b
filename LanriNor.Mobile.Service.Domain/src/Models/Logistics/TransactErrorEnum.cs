/*
 * Reasons a stock transaction can fail, numbered from zero in the order listed.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;


public enum TransactErrorEnum
{
    TransactionIsNotSupportted,
    StockIsTooLow,
    SitePartNotFound,
    UserNameIsNotValid,
    CostCenterDoesNotExist,
    GetOrCreateCostCenterError,
    ActionNotFound,
    ReceiveFailed,
    DtoError
}
