/*
 * Wraps an int cost center number as a value object with value-based equality, ordering and
 * implicit conversions to and from int. Comparison and the operators treat null as smaller than
 * any instance, and two nulls as equal.
 */
using System.Diagnostics.CodeAnalysis;

namespace LanriNor.Mobile.Service.Domain.Models.CostCenters;

[SuppressMessage("Design", "S1210:\"Equals\" and the comparison operators should be overridden when implementing \"IComparable\"", Justification = "<Ausstehend>")]
public sealed class CostCenterNr: IComparable<CostCenterNr>, IEquatable<CostCenterNr>
{
    public int Value { get; }
    public CostCenterNr(int value)
    {
        Value = value;
    }

    /// <summary>
    /// An instance compares greater than null: a null int? boxes to null, and int.CompareTo(object)
    /// returns 1 for null.
    /// </summary>
    public int CompareTo(CostCenterNr? other)
        => Value.CompareTo(other?.Value);

    public bool Equals(CostCenterNr? other)
        => Value.Equals(other?.Value);

    public override bool Equals(object? obj)
        => obj is CostCenterNr other && Equals(other);

    public override int GetHashCode()
        => Value.GetHashCode();

    public static implicit operator int(CostCenterNr costCenterNr) => costCenterNr.Value;

    public static implicit operator CostCenterNr(int value) => new(value);

    public static bool operator ==(CostCenterNr? left, CostCenterNr? right)
        => left is null ? right is null : left.Equals(right);

    public static bool operator !=(CostCenterNr? left, CostCenterNr? right)
        => !(left == right);

    /// <summary>
    /// Null is less than any non-null value, but not less than another null.
    /// </summary>
    public static bool operator <(CostCenterNr? left, CostCenterNr? right)
        => left is null ? right is not null : left.CompareTo(right) < 0;

    /// <summary>
    /// Null on the left is always less than or equal, including null against null.
    /// </summary>
    public static bool operator <=(CostCenterNr? left, CostCenterNr? right)
        => left is null || left.CompareTo(right) <= 0;

    public static bool operator >(CostCenterNr? left, CostCenterNr? right)
        => left is not null && left.CompareTo(right) > 0;

    public static bool operator >=(CostCenterNr? left, CostCenterNr? right)
        => left is null ? right is null : left.CompareTo(right) >= 0;

}
