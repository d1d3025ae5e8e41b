/*
 * Small UI models: the viewer kind chosen per file, a revision state's display data, and an
 * uploaded file's name and bytes.
 */
namespace LanriNor.Mobile.Client.UI.Models;

public enum ContentViewerType { Image, Pdf, Text }

public class RevisionData
{
    public short Id { get; set; }
    public string? ShortChar { get; set; }
    public string? DivId { get; set; }
    public string? Description { get; set; }
    public string? BackgroundColor { get; set; }
    public string? CurrentBackground { get; set; }
    public bool DisabledBySecurity { get; set; }
}

public class PhotoData
{
    public string FileName { get; set; } = string.Empty;
    public byte[] ImageData { get; set; } = [];
}
