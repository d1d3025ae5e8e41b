/*
 * A self-referencing tree node: UpNr holds the parent's id, UpNrNavigation the parent and
 * InverseUpNrNavigation the children, with an optional workstation.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class DataPath : Entity
{
    public int Nr { get; set; }

    /// <summary>
    /// Nullable, so a node may have no parent.
    /// </summary>
    public int? UpNr { get; set; }

    public int? Pos { get; set; }

    public string Dpname { get; set; } = null!;

    public bool IsDataPath { get; set; }

    public string DisplayName { get; set; } = null!;

    public string DataPathValue { get; set; } = null!;

    public int? WorkstationId { get; set; }

    public virtual ICollection<DataPath> InverseUpNrNavigation { get; set; } = new List<DataPath>();

    public virtual DataPath? UpNrNavigation { get; set; }

    public virtual Workstation? Workstation { get; set; }
}
