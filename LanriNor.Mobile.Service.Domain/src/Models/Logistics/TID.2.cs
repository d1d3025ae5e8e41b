/*
 * Wraps an int identifier so that it can be compared, sorted and converted back and forth with
 * plain ints. Equality, hashing and ordering all use only Value.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;
public sealed class TID : IComparable<TID>, IEquatable<TID>
{
    public int Value { get; }

    public TID(int value) => Value = value;

    /// <summary>
    /// A null other boxes as null, so int.Equals returns false.
    /// </summary>
    public bool Equals(TID? other) => Value.Equals(other?.Value);

    public override bool Equals(object? obj)
        => Equals(obj as TID);

    public override int GetHashCode()
        => Value.GetHashCode();

    /// <summary>
    /// A null other reaches int.CompareTo(object) as null, which returns 1, so null sorts before
    /// every TID.
    /// </summary>
    public int CompareTo(TID? other)
        => Value.CompareTo(other?.Value);

    public static implicit operator int(TID tid) => tid.Value;
    public static implicit operator TID(int value) => new(value);
    
    /// <summary>
    /// Checks for null on the left first, so two null references are equal and a null left never
    /// calls Equals.
    /// </summary>
    public static bool operator == (TID left, TID right) => left is null ? right is null : left.Equals(right);
    public static bool operator != (TID left, TID right) => !(left == right);
}
