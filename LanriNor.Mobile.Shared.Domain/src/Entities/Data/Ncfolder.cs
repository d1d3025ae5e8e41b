/*
 * Represents a folder belonging to an Ncmachine, with descriptive and info text, a status from
 * NcfolderStati, a picture and audit stamps for insert and modify. Files reach it through
 * NcfoldersObjectsFile link rows in NcfoldersObjectsFiles and also directly in NcobjectsFiles.
 * Jobs, custom data and Rcncfolder rows that refer to the folder are held in the other
 * collections.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Ncfolder : Entity
{
    public int Nr { get; set; }

    public int NcmachineNr { get; set; }

    public string Name { get; set; }

    public int No { get; set; }

    public string RelDir { get; set; }

    public string Descript1 { get; set; }

    public string Descript2 { get; set; }

    public string Descript3 { get; set; }

    public string Info1 { get; set; }

    public string Info2 { get; set; }

    public string Info3 { get; set; }

    public string Info4 { get; set; }

    public string Rem { get; set; }

    /// <summary>
    /// NcfolderStatusNr is a plain int, so a folder always carries a status number, 0 if it is
    /// never set.
    /// </summary>
    public int NcfolderStatusNr { get; set; }

    public byte[] Picture { get; set; }

    public string DrawingIdx { get; set; }

    public string WorkSeq { get; set; }

    /// <summary>
    /// Each audit pair is a nullable date with a user id string next to it; a null date means no
    /// stamp has been stored.
    /// </summary>
    public DateTime? DateInserted { get; set; }

    public string UserIdinserted { get; set; }

    public DateTime? DateModified { get; set; }

    public string UserIdmodified { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual NcfolderStati NcfolderStatusNrNavigation { get; set; }

    public virtual Ncmachine NcmachineNrNavigation { get; set; }

    public virtual NoteNcfolder NoteNcfolder { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<Job> Jobs { get; set; } = new List<Job>();

    public virtual ICollection<NcfoldersObjectsFile> NcfoldersObjectsFiles { get; set; } = new List<NcfoldersObjectsFile>();

    public virtual ICollection<NcobjectsFile> NcobjectsFiles { get; set; } = new List<NcobjectsFile>();

    public virtual ICollection<Rcncfolder> Rcncfolders { get; set; } = new List<Rcncfolder>();
}
