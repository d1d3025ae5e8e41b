/*
 * A custom value attached to one of several owners. It has a name within a namespace, an optional
 * position, and one value slot per kind (text, integer, float, flag, date), along with Gdate/Guser
 * and Mdate/Muser stamps. Each owner kind has its own nullable id and reference, so a row can
 * point to a part, tool, tool list, cut data, Ncfolder, Ncobjects file, job or duplo record.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class CustomData : Entity
{
    public int Nr { get; set; }

    public string Cnamespace { get; set; } = null!;

    public string Cname { get; set; } = null!;

    public int? Pos { get; set; }

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public double? ValF { get; set; }

    /// <summary>
    /// ValB is nullable here, unlike in AppSetting, so an unset flag is kept apart from false.
    /// </summary>
    public bool? ValB { get; set; }

    public DateTime? ValD { get; set; }

    public DateTime Gdate { get; set; }

    public string Guser { get; set; } = null!;

    public DateTime Mdate { get; set; }

    public string Muser { get; set; } = null!;

    public int? PartId { get; set; }

    public int? ToolNr { get; set; }

    public int? ToolListNr { get; set; }

    public int? CutDataNr { get; set; }

    public int? NcfolderNr { get; set; }

    public int? NcobjectsFilesNr { get; set; }

    public int? JobId { get; set; }

    public int? ToolDuploId { get; set; }

    public int? ToolListToolNr { get; set; }

    public int? JobDuplosId { get; set; }

    public virtual CutData? CutDataNrNavigation { get; set; }

    public virtual Job? Job { get; set; }

    public virtual JobDuplo? JobDuplos { get; set; }

    public virtual Ncfolder? NcfolderNrNavigation { get; set; }

    public virtual NcobjectsFile? NcobjectsFilesNrNavigation { get; set; }

    public virtual Part? Part { get; set; }

    public virtual ToolDuplo? ToolDuplo { get; set; }

    public virtual ToolLists? ToolListNrNavigation { get; set; }

    public virtual ToolList? ToolListToolNrNavigation { get; set; }

    public virtual Tool? ToolNrNavigation { get; set; }
}
