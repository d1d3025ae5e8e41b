/*
 * Manages cost centers stored as Account rows. OData and single-id queries read without tracking,
 * while create, update and delete pass ErrorOr checks before SaveChangesAsync. Captions are
 * compared case-insensitively, so 'Sales' and 'SALES' count as the same name. Each write first
 * awaits a guard helper that turns a query result into an ErrorOr. MatchFirstAsync then runs the
 * change only on success and otherwise returns the first error unchanged.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

internal class CostCenterRepository(WTDataDbContext dbContext) : ICostCenterRepository
{
    private readonly WTDataDbContext _dbContext = dbContext;

    public ODataResult GetCostCenters(ODataQueryOptions<Account> options)
        => options.Query(_dbContext.Accounts.AsNoTracking());

    /// <summary>
    /// Returns a filtered query rather than an entity, so an unknown id gives an empty sequence
    /// instead of an error.
    /// </summary>
    public IQueryable<Account> GetCostCenter(int id) => _dbContext.Accounts.AsNoTracking().Where(x => x.Nr == id);

    public async Task<ErrorOr.ErrorOr<int?>> CreateCostCenter(CostCenterDto costCenter, CancellationToken cancellationToken)
    {
        // Check the uniqueness of caption
        var capCheckResult = await CaptionMustBeUniqueAsync(_dbContext.Accounts.AnyAsync(x => x.Caption.ToLower() == costCenter.Caption.ToLower(), cancellationToken));

        return await capCheckResult.MatchFirstAsync<ErrorOr.ErrorOr<int?>>(async result =>
        {
            Account newItem = new();
            UpdateEntityFields(newItem, costCenter);
            _dbContext.Accounts.Add(newItem);
            await _dbContext.SaveChangesAsync(cancellationToken);
            // Nr is read only after SaveChangesAsync, when EF Core has written any store-generated
            // key back to the tracked entity.
            return (int?)newItem.Nr;
        }, error => Task.FromResult<ErrorOr.ErrorOr<int?>>(error));
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Success>> UpdateCostCenter(CostCenterDto costCenter, CancellationToken cancellationToken)
    {
        // Check the existence of the account by nr
        ErrorOr.ErrorOr<Account> accExistCheckResult = await EnsureExistAsync(_dbContext.Accounts.FirstOrDefaultAsync(x => x.Nr == costCenter.Nr, cancellationToken));

        return await accExistCheckResult.MatchFirstAsync<ErrorOr.ErrorOr<ErrorOr.Success>>(async (oldAccount) =>
        {
            // Check the uniqueness of capion, except for the current account
            var capCheckResult = await CaptionMustBeUniqueAsync(_dbContext.Accounts.AnyAsync(x => x.Caption.ToLower() == costCenter.Caption.ToLower()
                                                                                                  && x.Nr != costCenter.Nr, cancellationToken));
            return await capCheckResult.MatchFirstAsync<ErrorOr.ErrorOr<ErrorOr.Success>>(async capCheckResultOk =>                          
                                                        {
                                                            UpdateEntityFields(oldAccount, costCenter);
                                                            await _dbContext.SaveChangesAsync(cancellationToken);
                                                            return ErrorOr.Result.Success;
                                                        }, error => Task.FromResult<ErrorOr.ErrorOr<ErrorOr.Success>>(error));
        }, error => Task.FromResult<ErrorOr.ErrorOr<ErrorOr.Success>>(error));
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Success>> DeleteCostCenter(int nr, CancellationToken cancellationToken)
    {
        var checkResult = await EnsureExistAsync(_dbContext.Accounts.FirstOrDefaultAsync(x => x.Nr == nr, cancellationToken));
        return await checkResult.MatchFirstAsync<ErrorOr.ErrorOr<ErrorOr.Success>>(async (oldAccount) =>
                                {
                                    _dbContext.Accounts.Remove(oldAccount);
                                    await _dbContext.SaveChangesAsync(cancellationToken);
                                    return ErrorOr.Result.Success;
                                }, error => Task.FromResult<ErrorOr.ErrorOr<ErrorOr.Success>>(error));
    }

    /// <summary>
    /// Takes an already running query task, where true means a matching caption exists.
    /// </summary>
    private static async Task<ErrorOr.ErrorOr<ErrorOr.Success>> CaptionMustBeUniqueAsync(Task<bool> task)
    {
        if (await task)
        {
            return ErrorOr.Error.Conflict("General.Conflict", "CostCenter name must be unique");
        }
        return ErrorOr.Result.Success;
    }

    private static async Task<ErrorOr.ErrorOr<Account>> EnsureExistAsync(Task<Account?> task)
    {
        Account? result = await task;
        if (result is null)
        {
            // A missing account is reported as a Conflict, the same error type used for a
            // duplicate caption.
            return ErrorOr.Error.Conflict("General.Conflict", "CostCenter is not found");
        }
        return result;
    }

    /// <summary>
    /// Copies only caption, type and site and leaves Nr alone, so the key of a tracked entity is
    /// not changed.
    /// </summary>
    private static void UpdateEntityFields(Account oldItem, CostCenterDto costCenter)
    {
        oldItem.Caption = costCenter.Caption!;
        oldItem.AccountTypeNr = costCenter.AccountTypeNr;
        oldItem.SiteNr = costCenter.SiteNr;
    }
}
