/*
 * Transaction error of kind SitePartNotFound, reachable through Instance or the implicit
 * conversion.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class SitePartNotFound : TransactError
{
    private SitePartNotFound() : base(TransactErrorType.SitePartNotFound){}

    /// <summary>
    /// Ignores its argument and builds a fresh object each call.
    /// </summary>
    public static implicit operator SitePartNotFound(TransactErrorType transactErrorEnum)
    {
        return new SitePartNotFound();
    }

    public static readonly SitePartNotFound Instance = new();
}
