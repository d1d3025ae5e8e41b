/*
 * Per-page barcode switch and the field to use, off and empty by default.
 */
namespace LanriNor.Mobile.Client.Domain.Models.Barcode;

public class BarcodePageConfig {
    public bool Enabled { get; set; }
    public string SelectedField { get; set; } = string.Empty;
}
