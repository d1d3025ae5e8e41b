/*
 * Transaction error of kind CostCenterDoesNotExist; the private constructor leaves the shared
 * Instance and the implicit conversion as the only ways to obtain one.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class CostCenterDoesNotExist : TransactError
{
    private CostCenterDoesNotExist() : base(TransactErrorType.CostCenterDoesNotExist){}

    public static implicit operator CostCenterDoesNotExist(TransactErrorType transactErrorEnum)
    {
        return new CostCenterDoesNotExist();
    }

    public static readonly CostCenterDoesNotExist Instance = new();
}
