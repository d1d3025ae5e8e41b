/*
 * Defines an NC machine with a command to launch, a folder naming rule and an export path. It
 * gathers its locations, folders, per-type editors and paths, ports and role entries.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Ncmachine : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; }

    public string Descript { get; set; }

    public string CommandExe { get; set; }

    public string CommandParams { get; set; }

    public string CommandToolTip { get; set; }

    public short FolderNameType { get; set; }

    /// <summary>
    /// Nullable, so besides fixed and not fixed it can be unset; compare
    /// NcobjectType.FileNameTypeFixed, which is a plain bool.
    /// </summary>
    public bool? FolderNameTypeFixed { get; set; }

    public string ExportPath { get; set; }

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();

    public virtual ICollection<Ncfolder> Ncfolders { get; set; } = new List<Ncfolder>();

    public virtual ICollection<NcmachineEditor> NcmachineEditors { get; set; } = new List<NcmachineEditor>();

    public virtual ICollection<NcmachinePath> NcmachinePaths { get; set; } = new List<NcmachinePath>();

    public virtual ICollection<Ncport> Ncports { get; set; } = new List<Ncport>();

    public virtual ICollection<NcroleMachine> NcroleMachines { get; set; } = new List<NcroleMachine>();
}
