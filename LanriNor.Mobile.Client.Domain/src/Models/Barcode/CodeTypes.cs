namespace LanriNor.Mobile.Client.Domain.Models.Barcode;

/// <summary>
///     Defines the supported barcode types
/// </summary>
public enum CodeTypes
{
    /// <summary>
    ///     Barcode type
    /// </summary>
    Barcode,

    /// <summary>
    ///     QR Code Type
    /// </summary>
    QrCode
}
