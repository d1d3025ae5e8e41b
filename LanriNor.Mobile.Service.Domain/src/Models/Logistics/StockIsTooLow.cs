/*
 * Transaction error whose kind is fixed to StockIsTooLow.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class StockIsTooLow : TransactError
{
    private StockIsTooLow() : base(TransactErrorType.StockIsTooLow){}

    /// <summary>
    /// Any enum value converts to a new StockIsTooLow; the argument is unused.
    /// </summary>
    public static implicit operator StockIsTooLow(TransactErrorType transactErrorEnum)
    {
        return new StockIsTooLow();
    }

    public static readonly StockIsTooLow Instance = new();
}
