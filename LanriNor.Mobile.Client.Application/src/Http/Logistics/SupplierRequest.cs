
/*
 * Positional record holding a supplier's number, caption, contact details and two text fields.
 */
namespace LanriNor.Mobile.Client.Application.Http.Logistics;

public record SupplierRequest(int Nr, string Caption, string Address, string Tel, string Fax, string Email, string Text, string Rem);
