/*
 * Abstract base for error kinds identified by a TransactErrorType. Two errors are equal only when
 * they have the same runtime subclass and the same Value.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public abstract class TransactError: IEquatable<TransactError?>
{
    public TransactErrorType Value { get; }

    protected TransactError(TransactErrorType value)
    {
        Value = value;
    }

    public virtual bool Equals(TransactError? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Two different subclasses that hold the same Value are unequal, even though they share a
        // hash code.
        if(!obj.GetType().Equals(this.GetType()))
        {
            return false;
        }
        return Value.Equals(obj.Value);
    }

    public override bool Equals(object? obj) => obj is TransactError other && Equals(other);

    public override int GetHashCode()
        => Value.GetHashCode();

    /// <summary>
    /// Yields the wrapped TransactErrorType, so an error can be passed wherever that type is
    /// expected.
    /// </summary>
    public static implicit operator TransactErrorType(TransactError te) => te.Value;

    public static bool operator ==(TransactError? left, TransactError? right)
        => left is null ? right is null : left.Equals(right);

    public static bool operator !=(TransactError? left, TransactError? right)
        => !(left == right);
}
