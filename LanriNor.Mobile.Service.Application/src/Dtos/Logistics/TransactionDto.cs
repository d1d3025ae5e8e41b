/*
 * A transaction: action type, user role, and source and target accounts.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Logistics;

public record TransactionDto(int Nr, int ActionTypeNr, int UserRoleId, int AccountNrTo, int AccountNrFrom, string? Caption);
