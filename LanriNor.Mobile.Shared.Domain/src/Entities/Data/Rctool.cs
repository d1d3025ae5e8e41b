/*
 * Records one change entry for a Tool through ToolsNr, with an optional revision, change date,
 * user strings, Signed text, reason and mode.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Rctool : Entity
{
    public int Id { get; set; }

    public int ToolsNr { get; set; }

    public short? Revision { get; set; }

    public DateTime? ChangeDate { get; set; }

    public string? LanriNorUser { get; set; }

    public string? WindowsUser { get; set; }

    public string? Signed { get; set; }

    public string? ChangeReason { get; set; }

    /// <summary>
    /// The from and to state numbers and their Rcstate navigations are all nullable, so either may
    /// be missing.
    /// </summary>
    public short? ChangeFromState { get; set; }

    public short? ChangeToState { get; set; }

    public short? Mode { get; set; }

    public virtual Rcstate? ChangeFromStateNavigation { get; set; }

    public virtual Rcstate? ChangeToStateNavigation { get; set; }

    public virtual Tool ToolsNrNavigation { get; set; } = null!;
}
