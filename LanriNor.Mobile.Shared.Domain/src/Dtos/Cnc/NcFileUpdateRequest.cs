namespace LanriNor.Mobile.Shared.Domain.Dtos.Cnc;

/// <summary>
/// Every field is optional: a null Content keeps the file's data and a null Name keeps its name.
/// </summary>
public class NcFileUpdateRequest
{
    public string? Comment { get; set; }

    public byte[]? Content { get; set; }

    public string? Name { get; set; }

    public short? RCState { get; set; }

    public string? RCChangeReason { get; set; }
}
