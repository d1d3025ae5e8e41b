/*
 * A folder status with an optional position and a description, listing the folders in that status
 * and the role entries that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcfolderStati : Entity
{
    public int Nr { get; set; }

    public short? Pos { get; set; }

    public string Descript { get; set; }

    public virtual ICollection<Ncfolder> Ncfolders { get; set; } = new List<Ncfolder>();

    public virtual ICollection<NcroleFolderStati> NcroleFolderStatis { get; set; } = new List<NcroleFolderStati>();
}
