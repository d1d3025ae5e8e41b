namespace LanriNor.Mobile.Service.Application.Http;

/// <summary>
/// Optional width, height and quality requested for a tool's main image.
/// </summary>
public class ToolImageRequest
{
    /// <summary>
    /// A null value means the caller did not request that setting.
    /// </summary>
    public int? Width { get; set; }
    public int? Height { get; set; }
    public int? Quality { get; set; }
}
