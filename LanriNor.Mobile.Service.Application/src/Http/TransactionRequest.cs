/*
 * Holds a transaction's number, action type, user role, from and to account numbers, and optional
 * caption.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class TransactionRequest
{
    public int Nr{ get; set; }
    public int ActionTypeNr{ get; set; }
    public int UserRoleId{ get; set; }
    public int AccountNrTo{ get; set; }
    public int AccountNrFrom{ get; set; }
    public string? Caption{ get; set; }
}
