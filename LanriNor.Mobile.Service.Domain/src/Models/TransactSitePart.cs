/*
 * Wear types, and wrappers around one site part or a source and destination pair that can serve as
 * transaction targets. TransactSitePart<T> holds the wrapped Value and bases equality, hashing and
 * implicit unwrapping on it. InternalTransactSitePart wraps one SitePart, and TransferSitePart
 * wraps a (from, to) tuple. Both can be built implicitly from their raw values.
 */
namespace LanriNor.Mobile.Service.Domain.Models;
using Mobile.Service.Domain.Models.SiteParts;
using Mobile.Service.Domain.Models.TransactSiteParts;
public enum WearTypeEnum
{
    Cosumable = 1,
    Return = 2,
    Inspect = 3
}
public abstract class
    TransactSitePart : IEquatable<TransactSitePart>, ITransactSitePart
{
    public abstract bool Equals(TransactSitePart other);
}

public abstract class TransactSitePart<T> : TransactSitePart
{
    public T Value { get; set; }

    protected TransactSitePart(T value) => Value = value;

    public override bool Equals(TransactSitePart? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;

        // Requires the exact same runtime type, so two different subclasses that share the same T
        // are never equal.
        if (!obj.GetType().Equals(this.GetType())) return false;

        TransactSitePart<T> tsp = (TransactSitePart<T>)obj;
        // For TransferSitePart the tuple's Equals compares FromSitePart and ToSitePart element by
        // element.
        return Value!.Equals(tsp.Value);
    }

    public override bool Equals(object? obj)
    {
        // An object whose type does not derive from TransactSitePart<T>, for example one with a
        // different T, becomes null through as, so the result is false.
        return Equals(obj as TransactSitePart<T>);
    }

    /// <summary>
    /// The hash uses only Value, so objects that are equal through Value give the same hash.
    /// </summary>
    public override int GetHashCode() => Value!.GetHashCode();

    public static implicit operator T(TransactSitePart<T> tsp) 
        => tsp.Value;

    /// <summary>
    /// A null left is equal only to a null right. Otherwise the comparison goes to Equals,
    /// including its exact-type check.
    /// </summary>
    public static bool operator ==(TransactSitePart<T> left, TransactSitePart<T> right)
        => left is null ? right is null : left.Equals(right);


    public static bool operator !=(TransactSitePart<T> left, TransactSitePart<T> right) =>
        !(left == right);
}

public sealed class InternalTransactSitePart
    : TransactSitePart<SitePart>
{
    public InternalTransactSitePart(SitePart sitePart)
        : base(sitePart)
    {
    }

    /// <summary>
    /// Lets a SitePart be passed where an InternalTransactSitePart is expected.
    /// </summary>
    public static implicit operator InternalTransactSitePart(
        SitePart value) => new(value);
}

public sealed class TransferSitePart
    : TransactSitePart<
        (SitePart FromSitePart,
        SitePart ToSitePart)>
{
    public TransferSitePart(
        SitePart fromSitePart,
        SitePart toSitePart)
        : base((fromSitePart, toSitePart))
    {
    }

    /// <summary>
    /// The tuple's element names do not matter, because matching is by position: the first element
    /// becomes FromSitePart and the second becomes ToSitePart.
    /// </summary>
    public static implicit operator TransferSitePart(
        (SitePart SitesParts1, SitePart SitesParts2) value)
        => new(value.SitesParts1, value.SitesParts2);
}
