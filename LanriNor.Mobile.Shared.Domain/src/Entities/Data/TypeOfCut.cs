/*
 * Caption lookup keyed by Nr; the caption is named TypeOfCut1 because C# forbids a member named
 * like its class.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class TypeOfCut : Entity
{
    public int Nr { get; set; }

    public string TypeOfCut1 { get; set; } = null!;

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();
}
