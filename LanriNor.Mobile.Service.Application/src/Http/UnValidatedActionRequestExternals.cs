/*
 * Adds one extension method that turns an unvalidated action request into its DTO.
 */
using LanriNor.Mobile.Service.Domain.Models.LogisticsTransactions;

namespace LanriNor.Mobile.Service.Application.Http;

public static class UnValidatedActionRequestExternals
{
    public static UnValidatedActionDto CreateDto(this UnValidatedActionRequest request)
    {
        // Arguments are positional, with AccountNrFrom before AccountNrTo, and every field passes
        // unchanged with no checks here.
        return new UnValidatedActionDto(
            request.Tid,
            request.PartId,
            request.ActionTypeNr,
            request.AccountNrFrom,
            request.AccountNrTo,
            request.Value,
            request.UserName,
            request.Text,
            request.AddressNr,
            request.CommissionNr,
            request.Price
        );
    }
}
