/*
 * Transaction error whose kind is fixed to UserNameIsNotValid.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class UserNameIsNotValid : TransactError
{
    private UserNameIsNotValid() : base(TransactErrorType.UserNameIsNotValid){}

    /// <summary>
    /// Every enum value, whatever it is, converts to a new UserNameIsNotValid.
    /// </summary>
    public static implicit operator UserNameIsNotValid(TransactErrorType transactErrorEnum)
    {
        return new UserNameIsNotValid();
    }

    public static readonly UserNameIsNotValid Instance = new();
}
