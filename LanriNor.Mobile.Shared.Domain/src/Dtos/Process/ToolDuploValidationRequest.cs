namespace LanriNor.Mobile.Shared.Domain.Dtos.Process;

/// <summary>
/// Asks whether UniqueText is free; the duplo ToolDuploId itself is not counted as a clash.
/// </summary>
public class ToolDuploValidationRequest
{
    public int ToolDuploId { get; set; }

    public string? UniqueText { get; set; }
}
