/*
 * A single place inside a Location, addressed by Dim1 to Dim3 and a Name, with default tool
 * settings and the duplos currently, previously or by default assigned to it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class LocationPlace : Entity
{
    public int Id { get; set; }

    public int LocationId { get; set; }

    public int Dim1 { get; set; }

    public int Dim2 { get; set; }

    public int Dim3 { get; set; }

    public string Name { get; set; }

    public int DefTool { get; set; }

    public int DefDuploNr { get; set; }

    public virtual Location Location { get; set; }

    /// <summary>
    /// A single reference rather than a collection, so each place carries at most one
    /// LocationPlaceDuplo.
    /// </summary>
    public virtual LocationPlaceDuplo LocationPlaceDuplo { get; set; }

    public virtual ICollection<JobDuplo> JobDuplos { get; set; } = new List<JobDuplo>();

    public virtual ICollection<ToolDuplo> ToolDuploCurPlaceNavigation { get; set; } = new List<ToolDuplo>();

    public virtual ICollection<ToolDuplo> ToolDuploDefPlaceNavigation { get; set; } = new List<ToolDuplo>();

    public virtual ICollection<ToolDuplo> ToolDuploPrevPlaceNavigation { get; set; } = new List<ToolDuplo>();
}
