/*
 * A group belonging to an owner, with two names, two remarks, two nullable flags and an optional
 * picture.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Group : Entity
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    /// <summary>
    /// GroupId points to a parent group, GroupNavigation is that parent and InverseGroupNavigation
    /// holds its children, so groups nest as a tree.
    /// </summary>
    public int? GroupId { get; set; }

    public short Pos { get; set; }

    public string? Name1 { get; set; }

    public string? Name2 { get; set; }

    public string? Rem1 { get; set; }

    public string? Rem2 { get; set; }

    public bool? Active { get; set; }

    public bool? UpperGroup { get; set; }

    public byte[]? Pic { get; set; }

    public virtual Group? GroupNavigation { get; set; }

    public virtual ICollection<Group> InverseGroupNavigation { get; set; } = new List<Group>();

    public virtual Owner OwnerNrNavigation { get; set; } = null!;

    public virtual ICollection<Part> Parts { get; set; } = new List<Part>();
}
