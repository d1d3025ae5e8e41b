/*
 * Pairs two Tools as master and sub through MasterNr and SubNr, with a How note; both references
 * are marked null!.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolMulti : Entity
{
    public int MasterNr { get; set; }

    public int SubNr { get; set; }

    public string? How { get; set; }

    public virtual Tool MasterNrNavigation { get; set; } = null!;

    public virtual Tool SubNrNavigation { get; set; } = null!;
}
