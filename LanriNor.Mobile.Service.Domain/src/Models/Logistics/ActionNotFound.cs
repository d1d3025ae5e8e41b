/*
 * Transaction error whose kind is fixed to ActionNotFound.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class ActionNotFound : TransactError
{
    private ActionNotFound() : base(TransactErrorType.ActionNotFound){}

    /// <summary>
    /// The enum argument is ignored; any value yields a new ActionNotFound.
    /// </summary>
    public static implicit operator ActionNotFound(TransactErrorType transactErrorEnum)
    {
        return new ActionNotFound();
    }

    public static readonly ActionNotFound Instance = new();
}
