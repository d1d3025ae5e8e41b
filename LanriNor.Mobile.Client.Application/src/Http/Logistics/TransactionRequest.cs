
/*
 * Positional record holding a transaction's number, action type, user role, both account numbers
 * and caption.
 */
namespace LanriNor.Mobile.Client.Application.Http.Logistics;

public record TransactionRequest(int Nr, int ActionTypeNr, int UserRoleId, int AccountNrTo, int AccountNrFrom, string Caption);
