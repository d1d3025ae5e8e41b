/*
 * Header of a tool list: a non-null Ident, optional revision tag, description, machine, material
 * class, material and other text fields, plus dates and an IsJobToolList flag. Its items sit in
 * the ToolList collection, each pointing back through ToolListNrNavigation; add-ons, jobs,
 * NcobjectsFile rows, RctoolList rows, custom data and a note hang off it too.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolLists : Entity
{
    public int Nr { get; set; }

    public string Ident { get; set; } = null!;

    public string? RevisionTag { get; set; }

    public string? Descript { get; set; }

    public DateTime? Gdate { get; set; }

    public DateTime? Mdate { get; set; }

    public string? Msign { get; set; }

    public int? MachineNr { get; set; }

    public int? MatClassNr { get; set; }

    public int? MaterialNr { get; set; }

    public string? Order { get; set; }

    public string? Who { get; set; }

    public string? Ncp { get; set; }

    public string? Rem { get; set; }

    /// <summary>
    /// Tdate is plain text, unlike the nullable DateTime Gdate and Mdate, so nothing here reads it
    /// as a date.
    /// </summary>
    public string? Tdate { get; set; }

    public string? FileName { get; set; }

    public string? InfoLink { get; set; }

    public bool IsJobToolList { get; set; }

    public string? Gsign { get; set; }

    public virtual Machine? MachineNrNavigation { get; set; }

    public virtual Material? MaterialNrNavigation { get; set; }

    public virtual MatClass? MatClassNrNavigation { get; set; }

    public virtual NoteToolList? NoteToolList { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<Job> Jobs { get; set; } = new List<Job>();

    public virtual ICollection<NcobjectsFile> NcobjectsFiles { get; set; } = new List<NcobjectsFile>();

    public virtual ICollection<RctoolList> RctoolLists { get; set; } = new List<RctoolList>();

    public virtual ICollection<ToolList> ToolList { get; set; } = new List<ToolList>();

    public virtual ICollection<ToolListAddOn> ToolListAddOns { get; set; } = new List<ToolListAddOn>();
}
