/*
 * Records one change entry for an Ncfolder: an optional revision, date, LanriNorUser and
 * WindowsUser strings, Signed text, a reason and a mode, and the from and to states.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Rcncfolder : Entity
{
    public int Id { get; set; }

    public int NcfoldersNr { get; set; }

    public short? Revision { get; set; }

    public DateTime? ChangeDate { get; set; }

    public string? LanriNorUser { get; set; }

    public string? WindowsUser { get; set; }

    public string? Signed { get; set; }

    public string? ChangeReason { get; set; }

    /// <summary>
    /// Both state numbers and their Rcstate navigations are nullable, so an entry may name one
    /// state, both or neither.
    /// </summary>
    public short? ChangeFromState { get; set; }

    public short? ChangeToState { get; set; }

    public short? Mode { get; set; }

    public virtual Rcstate? ChangeFromStateNavigation { get; set; }

    public virtual Rcstate? ChangeToStateNavigation { get; set; }

    public virtual Ncfolder NcfoldersNrNavigation { get; set; } = null!;
}
