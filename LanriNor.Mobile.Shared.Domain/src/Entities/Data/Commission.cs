using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Commission : Entity
{
    public int Nr { get; set; }

    public string Caption { get; set; } = null!;

    public string? Subject { get; set; }

    public int? AddressNr { get; set; }

    public string? Text { get; set; }

    public DateTime? DateStart { get; set; }

    public DateTime? DateEnd { get; set; }

    /// <summary>
    /// Lookup keyed into TypeOfLogisticsState, the same as Action.State.
    /// </summary>
    public short State { get; set; }

    public virtual Address? AddressNrNavigation { get; set; }

    public virtual TypeOfLogisticsState StateNavigation { get; set; } = null!;
    /// <summary>
    /// Empty list by default, so actions can be added without assigning a collection first.
    /// </summary>
    public virtual ICollection<Action>? Actions { get; set; } = new List<Action>();
}
