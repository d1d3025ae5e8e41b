/*
 * Transaction error of kind TransactionIsNotSupportted, obtainable only through Instance or the
 * conversion, since the constructor is private.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class TransactionIsNotSupportted : TransactError
{
    private TransactionIsNotSupportted() : base(TransactErrorType.TransactionIsNotSupportted){}

    /// <summary>
    /// The passed enum value is ignored.
    /// </summary>
    public static implicit operator TransactionIsNotSupportted(TransactErrorType transactErrorEnum)
    {
        return new TransactionIsNotSupportted();
    }

    public static readonly TransactionIsNotSupportted Instance = new();
}
