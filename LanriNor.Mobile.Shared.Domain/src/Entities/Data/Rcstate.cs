/*
 * Names one change state by a short Id and lists, for each of the five entry types Rcncfolder,
 * RcncobjectsFile, Rcpart, Rctool and RctoolList, the entries that change from it and the entries
 * that change to it.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Rcstate : Entity
{
    /// <summary>
    /// Short, to match the short? ChangeFromState and ChangeToState numbers on the five entry
    /// types.
    /// </summary>
    public short Id { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Each entry type has two lists here because it holds two separate Rcstate numbers, so one
    /// state can appear in both lists of the same type. All ten lists start empty.
    /// </summary>
    public virtual ICollection<Rcncfolder> RcncfolderChangeFromStateNavigations { get; set; } = new List<Rcncfolder>();

    public virtual ICollection<Rcncfolder> RcncfolderChangeToStateNavigations { get; set; } = new List<Rcncfolder>();

    public virtual ICollection<RcncobjectsFile> RcncobjectsFileChangeFromStateNavigations { get; set; } = new List<RcncobjectsFile>();

    public virtual ICollection<RcncobjectsFile> RcncobjectsFileChangeToStateNavigations { get; set; } = new List<RcncobjectsFile>();

    public virtual ICollection<Rcpart> RcpartChangeFromStateNavigations { get; set; } = new List<Rcpart>();

    public virtual ICollection<Rcpart> RcpartChangeToStateNavigations { get; set; } = new List<Rcpart>();

    public virtual ICollection<Rctool> RctoolChangeFromStateNavigations { get; set; } = new List<Rctool>();

    public virtual ICollection<Rctool> RctoolChangeToStateNavigations { get; set; } = new List<Rctool>();

    public virtual ICollection<RctoolList> RctoolListChangeFromStateNavigations { get; set; } = new List<RctoolList>();

    public virtual ICollection<RctoolList> RctoolListChangeToStateNavigations { get; set; } = new List<RctoolList>();
}
