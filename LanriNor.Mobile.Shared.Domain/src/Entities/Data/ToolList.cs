/*
 * One item of a tool list: it ties a Tool, by ToolNr, to a ToolLists header, by ToolListNr, with
 * its Pos, T, D and H numbers, times, quantity, speed, feed and notes. The singular class is the
 * item and the plural ToolLists is the header.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolList : Entity
{
    public int Nr { get; set; }

    public int ToolListNr { get; set; }

    public int ToolNr { get; set; }

    public int? T { get; set; }
    public int? D { get; set; }
    public int? H { get; set; }

    public short S { get; set; }

    public float Time { get; set; }

    public short Pos { get; set; }

    public float Size { get; set; }

    public short Revolver { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public float ToolQuantity { get; set; }

    public float OperatingTime { get; set; }

    public int? Speed { get; set; }

    public float? Feed { get; set; }

    public int? D2 { get; set; }

    public int? H2 { get; set; }

    public int? D3 { get; set; }

    public int? H3 { get; set; }

    public int? Station { get; set; }

    public int? Orientation { get; set; }

    /// <summary>
    /// Both references are marked null!, so an item is expected to have both its header and its
    /// tool set.
    /// </summary>
    public virtual ToolLists ToolListNrNavigation { get; set; } = null!;

    public virtual Tool ToolNrNavigation { get; set; } = null!;

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobDuplo> JobDuplos { get; set; } = new List<JobDuplo>();
}
