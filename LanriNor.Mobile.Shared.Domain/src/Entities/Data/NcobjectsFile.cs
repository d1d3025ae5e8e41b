/*
 * Describes one stored NC object file: its type, file name and relative directory, revision,
 * comment, and stamps for insert, modify and last use. A file may optionally point at a tool list
 * and, through NcfolderAsObject, at an Ncfolder. It is placed in folders through
 * NcfoldersObjectsFile rows.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcobjectsFile : Entity
{
    public int Nr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public string FileName { get; set; }

    public string RelDir { get; set; }

    public int? ToolListNr { get; set; }

    public DateTime? DateInserted { get; set; }

    public string UserIdinserted { get; set; }

    public DateTime? DateModified { get; set; }

    public string UserIdmodified { get; set; }

    public string Comment { get; set; }

    /// <summary>
    /// Revision is a plain int, so it reads 0 until a value is set.
    /// </summary>
    public int Revision { get; set; }

    public DateTime? DateUsed { get; set; }

    public string UserIdused { get; set; }

    public int? NcfolderAsObject { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual Ncfolder NcfolderAsObjectNavigation { get; set; }

    public virtual ICollection<NcfoldersObjectsFile> NcfoldersObjectsFiles { get; set; } = new List<NcfoldersObjectsFile>();

    public virtual NcobjectType NcobjectTypeNrNavigation { get; set; }

    public virtual ICollection<RcncobjectsFile> RcncobjectsFiles { get; set; } = new List<RcncobjectsFile>();

    public virtual ToolLists ToolListNrNavigation { get; set; }
}
