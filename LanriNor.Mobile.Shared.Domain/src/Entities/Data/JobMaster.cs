/*
 * Describes a job template with its type, report, printer and unload settings, plus the JobSteps
 * and Locations that carry its Id.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class JobMaster : Entity
{
    public int Id { get; set; }

    public string Name { get; set; }

    public short JobType { get; set; }

    public string ToolListReport { get; set; }

    public string ToolListPrinter { get; set; }

    /// <summary>
    /// Nullable, so it holds three states: true, false or not set.
    /// </summary>
    public bool? UseDefaultPrinter { get; set; }

    public bool Preset { get; set; }

    public bool DelPresetFile { get; set; }

    public string UnloadReport { get; set; }

    public bool AutoUnload { get; set; }

    /// <summary>
    /// Null means no threshold is stored, which is not the same as a stored 0.
    /// </summary>
    public float? WarningThreshold { get; set; }

    public bool UnrestrictedNetListEdit { get; set; }

    public short AutoUnloadStep { get; set; }

    public virtual TypeOfJobMaster JobTypeNavigation { get; set; }

    public virtual ICollection<JobStep> JobSteps { get; set; } = new List<JobStep>();

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();
}
