/*
 * Holds a supplier's number plus optional Caption, Address, Tel, Fax, Email, Text and Rem strings,
 * each null unless set.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class SupplierRequest
{
    public int Nr { get; set; }
    public string? Caption { get; set; }
    public string? Address { get; set; }
    public string? Tel { get; set; }
    public string? Fax { get; set; }
    public string? Email { get; set; }
    public string? Text { get; set; }
    public string? Rem { get; set; }
}
