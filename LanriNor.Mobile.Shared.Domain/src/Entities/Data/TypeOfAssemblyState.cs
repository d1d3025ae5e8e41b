/*
 * Caption lookup keyed by a short Id; Tools lists the tools whose StockStateNavigation points
 * here.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class TypeOfAssemblyState : Entity
{
    public short Id { get; set; }

    public string Caption { get; set; } = null!;

    public virtual ICollection<Tool> Tools { get; set; } = new List<Tool>();
}
