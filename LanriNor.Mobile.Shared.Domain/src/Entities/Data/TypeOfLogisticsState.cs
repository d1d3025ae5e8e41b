/*
 * Caption lookup keyed by a short Id, linked to the Action and Commission rows that use it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class TypeOfLogisticsState : Entity
{
    public short Id { get; set; }

    public string Caption { get; set; } = null!;

    public virtual ICollection<Action> Actions { get; set; } = new List<Action>();

    public virtual ICollection<Commission> Commissions { get; set; } = new List<Commission>();
}
