/*
 * A Code and Text carrying OwnerNr and Nr as shorts plus a separate int Id. Machines refer to it,
 * and a Part can refer to it in four roles, MatchC1 to MatchC3 and MatchM1, each with its own
 * collection here.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class MatchCode : Entity
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    public string Code { get; set; }

    public string Text { get; set; }

    public virtual ICollection<Machine> Machines { get; set; } = new List<Machine>();

    public virtual ICollection<Part> PartMatchC1Navigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartMatchC2Navigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartMatchC3Navigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartMatchM1Navigations { get; set; } = new List<Part>();

    public virtual Owner OwnerNrNavigation { get; set; }
}
