/*
 * A log entry that names an entity type by string and its integer key, with a timestamp, an
 * optional state and an optional user and workstation.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class EntityLog : Entity
{
    public int Id { get; set; }

    public string Entity { get; set; } = null!;

    public int EntityKey { get; set; }

    public int? AppUserId { get; set; }

    public int? WorkstationId { get; set; }

    public DateTime Timestamp { get; set; }

    public short? LogState { get; set; }

    public virtual AppUser? AppUser { get; set; }

    public virtual Workstation? Workstation { get; set; }
}
