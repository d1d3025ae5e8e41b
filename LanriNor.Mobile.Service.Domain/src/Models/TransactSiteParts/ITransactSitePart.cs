namespace LanriNor.Mobile.Service.Domain.Models.TransactSiteParts;

/// <summary>
/// The site part or parts a booking changes: an InternalTransactSitePart or a TransferSitePart.
/// </summary>
public interface ITransactSitePart
{
}
