/*
 * Wraps an int cost center type number in a sealed class that equates, hashes and orders by that
 * int, converts implicitly to and from int, and in its operators treats null as equal only to null
 * and lower than every instance.
 */
using System;

namespace LanriNor.Mobile.Service.Domain.Models.CostCenters;

public sealed class CostCenterTypeNr : IComparable<CostCenterTypeNr>, IEquatable<CostCenterTypeNr>
{
	public int Value { get; }

	public CostCenterTypeNr(int value)
	{
		Value = value;
	}

	/// <summary>
	/// A null other becomes a boxed null, for which int.CompareTo returns 1, so any instance sorts
	/// after null; comparing 3 with 5 gives a negative result.
	/// </summary>
	public int CompareTo(CostCenterTypeNr? other) => Value.CompareTo(other?.Value);

	/// <summary>
	/// A null other gives false, and hashing Value keeps equal instances with equal hash codes.
	/// </summary>
	public bool Equals(CostCenterTypeNr? other) => Value.Equals(other?.Value);

	public override bool Equals(object? obj) => obj is CostCenterTypeNr other && Equals(other);

	public override int GetHashCode() => Value.GetHashCode();

	/// <summary>
	/// A null reference throws NullReferenceException here when Value is read.
	/// </summary>
	public static implicit operator int(CostCenterTypeNr costCenterTypeNr) => costCenterTypeNr.Value;
	public static implicit operator CostCenterTypeNr(int value) => new(value);

	public static bool operator ==(CostCenterTypeNr left, CostCenterTypeNr right) => left is null ? right is null : left.Equals(right);
	public static bool operator !=(CostCenterTypeNr left, CostCenterTypeNr right) => left is null ? right is not null : !left.Equals(right);

	/// <summary>
	/// A null left is less than any non-null right.
	/// </summary>
	public static bool operator <(CostCenterTypeNr left, CostCenterTypeNr right) => left is null ? right is not null : left.CompareTo(right) < 0;
	public static bool operator <=(CostCenterTypeNr left, CostCenterTypeNr right) => left is null || left.CompareTo(right) <= 0;
	public static bool operator >(CostCenterTypeNr left, CostCenterTypeNr right) => left is not null && left.CompareTo(right) > 0;
	public static bool operator >=(CostCenterTypeNr left, CostCenterTypeNr right) => left is null ? right is null : left.CompareTo(right) >= 0;
}
