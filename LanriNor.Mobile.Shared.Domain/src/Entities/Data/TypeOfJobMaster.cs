/*
 * Caption lookup keyed by a short Id, with the JobMaster rows that use it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class TypeOfJobMaster : Entity
{
    public short Id { get; set; }

    public string Caption { get; set; } = null!;

    public virtual ICollection<JobMaster> JobMasters { get; set; } = new List<JobMaster>();
}
