/*
 * Wraps a cost center name string so that equality, hashing and ordering all come from that
 * string, with implicit conversions to and from string so callers can pass plain text.
 */
using System;

namespace LanriNor.Mobile.Service.Domain.Models.CostCenters;

public sealed class CostCenterName : IComparable<CostCenterName>, IEquatable<CostCenterName>
{
    public string Value { get;}

    public CostCenterName(string value)
    {
        Value = value;
    }

    public int CompareTo(CostCenterName? other)
    {
        // Uses the string's culture-sensitive comparison, and a null other gives a positive
        // result, so any name sorts after null.
        return Value.CompareTo(other?.Value);
    }

    public bool Equals(CostCenterName? other)
    {
        // Ordinal, case-sensitive match; a null other yields false.
        return Value.Equals(other?.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is CostCenterName other && Equals(other);
    }

    public override int GetHashCode()
    {
        return Value.GetHashCode();
    }

    public static implicit operator string(CostCenterName costCenterNr) => costCenterNr.Value;
    public static implicit operator CostCenterName(string value) => new(value);
    
    public static bool operator ==(CostCenterName left, CostCenterName right) => left is null ? right is null : left.Equals(right);
    public static bool operator !=(CostCenterName left, CostCenterName right) => !(left == right);
    
    /// <summary>
    /// Null ranks below every name: null &lt; "A" is true, null &lt;= anything is true, and null
    /// &gt;= x holds only when x is null too.
    /// </summary>
    public static bool operator <(CostCenterName left, CostCenterName right) => left is null ? right is not null : left.CompareTo(right) < 0;
    public static bool operator <=(CostCenterName left, CostCenterName right) => left is null || left.CompareTo(right) <= 0;
    public static bool operator >(CostCenterName left, CostCenterName right) => left is not null && left.CompareTo(right) > 0;
    public static bool operator >=(CostCenterName left, CostCenterName right) => left is null ? right is null : left.CompareTo(right) >= 0;
}
