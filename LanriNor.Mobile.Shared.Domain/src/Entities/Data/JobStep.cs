/*
 * One step of a JobMaster, found through JobMasterId, with a command and parameter to run before
 * and after it and flags for each side.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class JobStep : Entity
{
    public int Id { get; set; }

    public int JobMasterId { get; set; }

    public int JobStep1 { get; set; }

    public bool AutoNext { get; set; }

    public string PreCmd { get; set; }

    public string PreParam { get; set; }

    public bool PreHalt { get; set; }

    public bool PreHidden { get; set; }

    public string PostCmd { get; set; }

    public string PostParam { get; set; }

    public bool PostErr { get; set; }

    public bool PostHidden { get; set; }

    public virtual JobMaster JobMaster { get; set; }
}
