/*
 * Ties a ToolDuplo to a Job and, optionally, to a ToolList and a planned Location and
 * LocationPlace. The add-on and custom data rows that point back at it are kept in its
 * collections.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class JobDuplo : Entity
{
    public int Id { get; set; }

    public int JobId { get; set; }

    public int DuploId { get; set; }

    public int? ToolListTool { get; set; }

    public string How { get; set; }

    /// <summary>
    /// PlanLoc and PlanPlace are nullable, so a duplo can sit on a job with no planned location or
    /// place.
    /// </summary>
    public int? PlanLoc { get; set; }

    public int? PlanPlace { get; set; }

    public virtual ToolDuplo Duplo { get; set; }

    public virtual Job Job { get; set; }

    public virtual Location PlanLocNavigation { get; set; }

    public virtual LocationPlace PlanPlaceNavigation { get; set; }

    public virtual ToolList ToolListToolNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobAddOn> JobAddOns { get; set; } = new List<JobAddOn>();
}
