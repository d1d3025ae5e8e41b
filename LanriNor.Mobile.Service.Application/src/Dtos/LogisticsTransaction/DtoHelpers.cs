using LanriNor.Mobile.Service.Domain.Models.Actions;
using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using LanriNor.Mobile.Service.Domain.Models.Logistics;
using LanriNor.Mobile.Service.Domain.Models.LogisticsTransactions;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Exceptions;

namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsTransaction;

public static class DtoHelpers
{
    /// <summary>
    /// Switches on the error type to choose a key and message; some take detail from the concrete
    /// error, ActionNotFound has no message, and any type not listed throws
    /// LanriNorMobileException.
    /// </summary>
    public static TransactDomainError ToDomainError(this TransactError transactError) =>
        ((TransactErrorType)transactError) switch
        {
            TransactErrorType.TransactionIsNotSupportted => new TransactDomainError("TransactionIsNotSupportted", "Transaction is not supported"),
            TransactErrorType.StockIsTooLow => new TransactDomainError("StockIsTooLow", "Transact failed because of stock is to low"),
            TransactErrorType.SitePartNotFound => new TransactDomainError("CannotFindSitePart", "Cannot find SitePart"),
            TransactErrorType.UserNameIsNotValid => new TransactDomainError("UserNameIsNotValid", "UserName does not exist"),
            TransactErrorType.CostCenterDoesNotExist => new TransactDomainError("CostCenterDoesNotExist", "CostCenter does not exist"),
            TransactErrorType.GetOrCreateCostCenterError => new TransactDomainError("GetOrCreateCostCenterError", ((GetOrCreateCostCenterError)transactError).Exception.ToString()),
            TransactErrorType.ReceiveFailed => new TransactDomainError("ReceiveFailed", ((ReceiveFailed)transactError).StringValue),
            TransactErrorType.ActionNotFound => new TransactDomainError("ActionNotFound", null),
            TransactErrorType.DtoError => new TransactDomainError("DtoError", ((DtoError)transactError).StringValue),
            _ => throw new LanriNorMobileException($"TransactError is not supported: {transactError}")
        };

    public static Result<UnValidatedAction, TransactDomainError> ToDomainObject(this UnValidatedActionDto dto)
    {
        try
        {
            // Optional inputs become null here: no Tid when dto.Tid is null, and whitespace-only
            // Text becomes null. OrderInfo needs both Price and AddressNr, so Price 5 with no
            // AddressNr gives null.
            var x = new UnValidatedAction(
                dto.Tid is not null ? new Tid(dto.Tid.Value) : null,
                dto.PartId,
                (ActionType)dto.ActionTypeNr,
                new CostCenterNr(dto.AccountNrFrom),
                new CostCenterNr(dto.AccountNrTo),
                dto.Value,
                dto.UserName,
                string.IsNullOrWhiteSpace(dto.Text) ? null : dto.Text,
                dto.CommissionNr,
                dto.Price.HasValue && dto.AddressNr.HasValue ? new OrderInfo(dto.Price.Value, dto.AddressNr.Value) : null);

            return new Result<UnValidatedAction, TransactDomainError>(x, null);
        }
        catch (Exception e)
        {
            // Every exception raised while building is returned as a DtoError result, so callers
            // only need to inspect the Result.
            return new Result<UnValidatedAction, TransactDomainError>(null, new TransactDomainError("DtoError", (string)new DtoError(e.ToString())));
        }
    }

    /// <summary>
    /// A given domainError takes precedence over the transaction error, and transactResult must be
    /// non-null whenever domainError is null. A failure reads "From: 10 To: 20. ActionTypeNr: 3
    /// PartId: 7." followed by the message and then the key. On success the Tid is cast to int.
    /// </summary>
    public static TransactionResultDto ToTransactResult(
        this UnValidatedActionDto dto,
        Result<Tid, TransactError>? transactResult,
        TransactDomainError? domainError = null) =>
        domainError is not null || transactResult!.Value.Error is not null
        ? new TransactionResultDto(dto.Tid, $"From: {dto.AccountNrFrom} To: {dto.AccountNrTo}. ActionTypeNr: {dto.ActionTypeNr} PartId: {dto.PartId}. {(domainError ?? ToDomainError(transactResult!.Value.Error!)).Message} {(domainError ?? ToDomainError(transactResult!.Value.Error!)).Key}")
        : new TransactionResultDto((int)transactResult.Value.Ok!, null);
}
