/*
 * Holds a machine definition with the float values Fmax, Smax, Pmax and Stability, tool numbering
 * and preset settings, and fifteen comment strings C1cmt to C15cmt. It links to a clutch Part and
 * a MatchCode. The locations, tool lists and tools that refer to this machine are listed in its
 * collections.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Machine : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; }

    public string Rem { get; set; }

    public int? MatchC { get; set; }

    /// <summary>
    /// Clutch is a nullable key of a Part, read through ClutchNavigation, while MatchC likewise
    /// leads to a MatchCode through MatchCNavigation.
    /// </summary>
    public int? Clutch { get; set; }

    public float Fmax { get; set; }

    public float Smax { get; set; }

    public float Pmax { get; set; }

    public float Stability { get; set; }

    public bool Fssynchro { get; set; }

    /// <summary>
    /// RotTool and OriginL are nullable booleans, so unset is a third state beside true and false.
    /// </summary>
    public bool? RotTool { get; set; }

    public bool? OriginL { get; set; }

    public int? ToolsNrPrefix { get; set; }

    public short Tdigits { get; set; }

    public bool Trelation { get; set; }

    public short Places { get; set; }

    public string PresetAdapter { get; set; }

    public string PresetPp { get; set; }

    public bool Chip { get; set; }

    public string C1cmt { get; set; }

    public string C2cmt { get; set; }

    public string C3cmt { get; set; }

    public string C4cmt { get; set; }

    public string C5cmt { get; set; }

    public string C6cmt { get; set; }

    public string C7cmt { get; set; }

    public string C8cmt { get; set; }

    public string C9cmt { get; set; }

    public string C10cmt { get; set; }

    public string C11cmt { get; set; }

    public string C12cmt { get; set; }

    public string C13cmt { get; set; }

    public string C14cmt { get; set; }

    public string C15cmt { get; set; }

    public bool DisableTools { get; set; }

    public bool DisableToolLists { get; set; }

    public string PresetFileDef { get; set; }

    public bool ShowFs { get; set; }

    public virtual Part ClutchNavigation { get; set; }

    public virtual MatchCode MatchCNavigation { get; set; }

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();

    public virtual ICollection<ToolLists> ToolList1s { get; set; } = new List<ToolLists>();

    public virtual ICollection<Tool> Tools { get; set; } = new List<Tool>();
}
