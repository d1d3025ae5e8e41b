/*
 * Holds barcode settings: one code type, QR code by default, plus a separate BarcodePageConfig per
 * page, each created non-null and disabled.
 */
namespace LanriNor.Mobile.Client.Domain.Models.Barcode;

public class BarcodeConfig {
    public CodeTypes CodeType { get; set; } = CodeTypes.QrCode;
    public BarcodePageConfig Components { get; set; } = new();
    public BarcodePageConfig Assemblies { get; set; } = new();
    public BarcodePageConfig ToolLists { get; set; } = new();
    /// <summary>
    /// NcFolders and Jobs are the only pages given a preset SelectedField; the rest start empty.
    /// </summary>
    public BarcodePageConfig NcFolders { get; set; } = new() { SelectedField = "Name" };
    public BarcodePageConfig Jobs { get; set; } = new() { SelectedField = "OrderNo" };
    public BarcodePageConfig Duplos { get; set; } = new();
}
