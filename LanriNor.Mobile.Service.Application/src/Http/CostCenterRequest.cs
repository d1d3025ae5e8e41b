/*
 * Holds a cost center's number, account type number, site number and optional caption.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class CostCenterRequest
{
    public int Nr { get; set; }
    public int AccountTypeNr { get; set; }
    public string? Caption { get; set; }
    public int SiteNr { get; set; }
}
