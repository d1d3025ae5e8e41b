/*
 * Records one ToolDuplo row for a Tool: location and place pairs for previous, current and default
 * spots, its Station, T and ToolLife, three sets of D and H numbers with their values, measured
 * and last-used times, a lock flag, and creation and change dates with users. It links back to its
 * tool, to Location and LocationPlace rows, to a LocationPlaceDuplo and to jobs and custom data.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolDuplo : Entity
{
    public int Id { get; set; }

    /// <summary>
    /// ToolNr is nullable, as is ToolNrNavigation, so a row need not point at a tool.
    /// </summary>
    public int? ToolNr { get; set; }

    public int? DuploNr { get; set; }

    public int? PrevLoc { get; set; }

    public int? PrevPlace { get; set; }

    /// <summary>
    /// CurLoc is a non-nullable int, so every row has a current location, while all place fields
    /// are nullable, so a row can sit at a location without a place.
    /// </summary>
    public int CurLoc { get; set; }

    public int? CurPlace { get; set; }

    public int? DefPlace { get; set; }

    public int Station { get; set; }

    public int T { get; set; }

    public float ToolLife { get; set; }

    public int D1 { get; set; }

    public float D1val { get; set; }

    public int H1 { get; set; }

    public float H1val { get; set; }

    public int D2 { get; set; }

    public float D2val { get; set; }

    public int H2 { get; set; }

    public float H2val { get; set; }

    public int D3 { get; set; }

    public float D3val { get; set; }

    public int H3 { get; set; }

    public float H3val { get; set; }

    public DateTime? Measured { get; set; }

    public DateTime? LastUsed { get; set; }

    public bool Locked { get; set; }

    public DateTime? Gdate { get; set; }

    public string? Guser { get; set; }

    public DateTime? Mdate { get; set; }

    public string? Muser { get; set; }

    public int? OriginId { get; set; }

    public short? OriginState { get; set; }

    public string? How { get; set; }

    public string? UniqueText { get; set; }

    public virtual Location CurLocNavigation { get; set; } = null!;

    public virtual LocationPlace? CurPlaceNavigation { get; set; }

    public virtual LocationPlace? DefPlaceNavigation { get; set; }

    public virtual Location PrevLocNavigation { get; set; } = null!;

    public virtual LocationPlace? PrevPlaceNavigation { get; set; }

    public virtual Tool? ToolNrNavigation { get; set; }

    public virtual LocationPlaceDuplo? LocationPlaceDuplo { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobDuplo> JobDuplos { get; set; } = new List<JobDuplo>();
}
