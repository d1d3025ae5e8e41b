/*
 * A CoolentType record with one text value, named CoolentType1 because C# forbids a member sharing
 * its class name, plus the cut data and tools that use it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class CoolentType : Entity
{
    public int Nr { get; set; }

    public string CoolentType1 { get; set; } = null!;

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual ICollection<Tool> Tools { get; set; } = new List<Tool>();
}
