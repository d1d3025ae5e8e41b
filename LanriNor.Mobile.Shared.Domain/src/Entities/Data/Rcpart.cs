/*
 * Records one change entry for a Part through PartId, and also keeps PartsUid, PartsUnr and
 * PartsMid values alongside the optional revision, date, user strings, Signed text, reason and
 * mode.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Rcpart : Entity
{
    public int Id { get; set; }

    public int PartId { get; set; }

    public string? PartsUid { get; set; }

    public int? PartsUnr { get; set; }

    public string? PartsMid { get; set; }

    public short? Revision { get; set; }

    public DateTime? ChangeDate { get; set; }

    public string? LanriNorUser { get; set; }

    public string? WindowsUser { get; set; }

    public string? Signed { get; set; }

    public string? ChangeReason { get; set; }

    /// <summary>
    /// Both state numbers are nullable and point at Rcstate through nullable navigations, so an
    /// entry can omit either state.
    /// </summary>
    public short? ChangeFromState { get; set; }

    public short? ChangeToState { get; set; }

    public short? Mode { get; set; }

    public virtual Rcstate? ChangeFromStateNavigation { get; set; }

    public virtual Rcstate? ChangeToStateNavigation { get; set; }

    public virtual Part Part { get; set; } = null!;
}
