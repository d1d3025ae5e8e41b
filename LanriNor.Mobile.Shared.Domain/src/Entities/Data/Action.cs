/*
 * An action record that ties two accounts, an action type, a part and a state, and optionally an
 * address and a commission, each by an integer field with a matching reference property.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Action : Entity
{
    public int Nr { get; set; }

    public int Tid { get; set; }

    public int ActionTypeNr { get; set; }

    public int AccountNrTo { get; set; }

    public int AccountNrFrom { get; set; }

    public int PartId { get; set; }

    public int Value { get; set; }

    public int Debit { get; set; }

    public DateTime? DateStart { get; set; }

    public DateTime? DateEnd { get; set; }

    public string? UserName { get; set; }

    public short State { get; set; }

    public string? Text { get; set; }

    public int? AddressNr { get; set; }

    public int? CommissionNr { get; set; }

    public string? Mid { get; set; }

    /// <summary>
    /// Price is a float, so amounts carry single-precision rounding.
    /// </summary>
    public float Price { get; set; }

    public Account AccountNrFromNavigation { get; set; } = null!;

    public Account AccountNrToNavigation { get; set; } = null!;

    public Commission? CommissionNrNavigation { get; set; }

    /// <summary>
    /// Declared nullable but initialized with null!, so it starts null and callers must check it
    /// before use.
    /// </summary>
    public virtual Part? Part { get; set; } = null!;

    public virtual TypeOfLogisticsState StateNavigation { get; set; } = null!;

    public Address? AddressNrNavigation { get; set; }
}
