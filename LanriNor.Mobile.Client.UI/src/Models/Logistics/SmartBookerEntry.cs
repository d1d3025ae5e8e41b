/*
 * Row, draft and export models for the smart booking screen, holding display values as plain
 * properties.
 */
namespace LanriNor.Mobile.Client.UI.Models.Logistics;

public class SmartBookerEntry
{
    public int Nr { get; set; }
    public string? ArticleNr { get; set; }
    public string? EDVNr { get; set; }
    public int BookingCount { get; set; }
    public int Available { get; set; }
    public int Stored { get; set; }
    public int Min { get; set; }
    public string? BookingType { get; set; }
    public string? Assemblies { get; set; }
    public string? ToolLists { get; set; }
    public string? Name { get; set; }
    public string? StorageLocation { get; set; }
    public string Image { get; set; } = string.Empty;
}

public class SmartBookerDraftsEntry
{
    public Guid Id { get; set; }
    public string? TargetLocation { get; set; }
    public string? Notes { get; set; }
    public int NrOfEntries { get; set; }
}

public class ExcelGenerationModel
{
    /// <summary>
    /// Both members start empty rather than null, so a reader can test for emptiness before a
    /// result is assigned.
    /// </summary>
    public byte[] Document { get; set; } = [];
    public string ImageBase64String { get; set; } = string.Empty;
}
