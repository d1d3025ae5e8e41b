namespace LanriNor.Mobile.Shared.Domain.Dtos.Process;

/// <summary>
/// The job fields an update may change; both overwrite the stored values.
/// </summary>
public class JobUpdateRequest
{
    public int Qty { get; set; }

    public string? Rem { get; set; }
}
