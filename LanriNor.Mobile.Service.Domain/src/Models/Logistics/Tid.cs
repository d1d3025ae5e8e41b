/*
 * Wraps an int as a value object for a Tid that compares and equates by its number and converts
 * implicitly to and from int. Null orders below every instance.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class Tid: IComparable<Tid>, IEquatable<Tid>
{
    public int Value { get; }
    public Tid(int value)
    {
        Value = value;
    }

    public int CompareTo(Tid? other)
        => Value.CompareTo(other?.Value);

    /// <summary>
    /// Passing null yields false, because the int is then compared with a boxed null.
    /// </summary>
    public bool Equals(Tid? other)
        => Value.Equals(other?.Value);

    public override bool Equals(object? obj)
        => obj is Tid other && Equals(other);

    public override int GetHashCode()
        => Value.GetHashCode();

    public static implicit operator int(Tid tid) => tid.Value;

    public static implicit operator Tid(int value) => new(value);

    public static bool operator ==(Tid? left, Tid? right)
        => left is null ? right is null : left.Equals(right);

    public static bool operator !=(Tid? left, Tid? right)
        => !(left == right);

    public static bool operator <(Tid? left, Tid? right)
        => left is null ? right is not null : left.CompareTo(right) < 0;

    public static bool operator <=(Tid? left, Tid? right)
        => left is null || left.CompareTo(right) <= 0;

    public static bool operator >(Tid? left, Tid? right)
        => left is not null && left.CompareTo(right) > 0;

    /// <summary>
    /// With null on the left this is true only when the right is also null, so null &gt;= null
    /// holds while null &gt;= any instance does not.
    /// </summary>
    public static bool operator >=(Tid? left, Tid? right)
        => left is null ? right is null : left.CompareTo(right) >= 0;

}
