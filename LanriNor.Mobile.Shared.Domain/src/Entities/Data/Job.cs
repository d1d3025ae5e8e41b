/*
 * A job: an order number, quantity, effort and dates, and a status with its JobStatus reference.
 * It has optional links to a tool list, an Ncfolder, a location and a tool cart, plus custom data,
 * add-ons and duplos.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Job : Entity
{
    public int Id { get; set; }

    public int Status { get; set; }

    public int? MlocationId { get; set; }

    public int? ToolListNr { get; set; }

    public int? NCfolderNr { get; set; }

    /// <summary>
    /// PstoolListNr has no reference property here, unlike ToolListNr.
    /// </summary>
    public int? PstoolListNr { get; set; }

    /// <summary>
    /// ToolCart is a Location, like Mlocation, so both ids point into the same kind of record.
    /// </summary>
    public int? ToolCartId { get; set; }

    public string OrderNo { get; set; } = null!;

    public string? Rem { get; set; }

    public int Qty { get; set; }

    public double Effort { get; set; }

    public DateTime PrepDate { get; set; }

    public DateTime EndDate { get; set; }

    public int Overloaded { get; set; }

    /// <summary>
    /// Gdate/Guser and Mdate/Muser are non-nullable, so every job carries both pairs.
    /// </summary>
    public DateTime Gdate { get; set; }

    public string Guser { get; set; } = null!;

    public DateTime Mdate { get; set; }

    public string Muser { get; set; } = null!;

    /// <summary>
    /// Nine S-prefixed date and user pairs follow, S00 to S80 in steps of ten; each is nullable, so
    /// an unset pair reads as null.
    /// </summary>
    public DateTime? S00date { get; set; }

    public string? S00user { get; set; }

    public DateTime? S10date { get; set; }

    public string? S10user { get; set; }

    public DateTime? S20date { get; set; }

    public string? S20user { get; set; }

    public DateTime? S30date { get; set; }

    public string? S30user { get; set; }

    public DateTime? S40date { get; set; }

    public string? S40user { get; set; }

    public DateTime? S50date { get; set; }

    public string? S50user { get; set; }

    public DateTime? S60date { get; set; }

    public string? S60user { get; set; }

    public DateTime? S70date { get; set; }

    public string? S70user { get; set; }

    public DateTime? S80date { get; set; }

    public string? S80user { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobAddOn> JobAddOns { get; set; } = new List<JobAddOn>();

    public virtual Location? Mlocation { get; set; }

    public virtual Ncfolder? NcfolderNrNavigation { get; set; }

    public virtual ICollection<JobDuplo> JobDuplos { get; set; } = new List<JobDuplo>();

    public virtual JobStatus StatusNavigation { get; set; } = null!;

    public virtual ToolLists? ToolListNrNavigation { get; set; }

    public virtual Location? ToolCart { get; set; }

}
