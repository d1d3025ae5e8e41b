/*
 * Names a workstation within a Site: SiteNr is a non-nullable int beside a null!-marked
 * SiteNrNavigation, so each workstation belongs to one site. DataPath, EntityLog and Ncport
 * collections start empty.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Workstation : Entity
{
    public int WorkstationId { get; set; }

    public int SiteNr { get; set; }

    public string Name { get; set; } = null!;

    public string? Comment { get; set; }

    public virtual Site SiteNrNavigation { get; set; } = null!;

    public virtual ICollection<DataPath> DataPaths { get; set; } = new List<DataPath>();

    public virtual ICollection<EntityLog> EntityLogs { get; set; } = new List<EntityLog>();

    public virtual ICollection<Ncport> Ncports { get; set; } = new List<Ncport>();
}
