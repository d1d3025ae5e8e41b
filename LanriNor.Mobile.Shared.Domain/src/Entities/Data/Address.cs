using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Address : Entity
{
    public int Nr { get; set; }

    public string Caption { get; set; } = null!;

    public string Address1 { get; set; } = null!;

    public string? Tel { get; set; }

    public string? Fax { get; set; }

    public string? Email { get; set; }

    public string? Text { get; set; }

    public string? Rem { get; set; }

    public virtual ICollection<Commission> Commissions { get; set; } = new List<Commission>();
    /// <summary>
    /// Initialized with an empty list, so actions can be added before a collection is assigned.
    /// </summary>
    public virtual ICollection<Action>? Actions { get; set; } = new List<Action>();
}
