/*
 * Stores and reads suppliers as Address rows in the data context. Reads use untracked queries, and
 * GetSuppliers applies the caller's OData options. Create and update first check that the caption
 * is unique, ignoring case. Update and delete first load the row. Each check returns an ErrorOr,
 * and MatchFirstAsync stops at the first error before SaveChangesAsync runs. UpdateEntityFields
 * copies DTO values onto the entity for both create and update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories
{
    internal class SupplierRepository : ISupplierRepository
    {
        private readonly WTDataDbContext _dbContext;

        public SupplierRepository(WTDataDbContext wtDataContext)
        {
            _dbContext = wtDataContext;
        }

        #region [Get]
        public ODataResult GetSuppliers(ODataQueryOptions<Address> options)
        {
            return options.Query(_dbContext.Addresses.AsNoTracking());
        }

        /// <summary>
        /// Returns a deferred query rather than a row, so nothing runs until the caller enumerates
        /// it, and it yields an empty result when no Nr matches.
        /// </summary>
        public IQueryable<Address> GetSupplier(int id)
        {
            return _dbContext.Addresses.AsNoTracking().Where(x => x.Nr == id);
        }
        #endregion
        #region [Create]
        public async Task<ErrorOr<int?>> CreateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken)
        {
            // Runs the case-insensitive caption query first, and any existing match returns the
            // conflict error so no row is added. Only a passing check builds and saves the new
            // entity.
            return await (await CaptionMustBeUniqueAsync(_dbContext.Addresses.AnyAsync(x => x.Caption.ToLower() == supplier.Caption.ToLower(), cancellationToken))).MatchFirstAsync<ErrorOr<int?>>(
                async result =>
                {
                    var newItem = new Address();
                    UpdateEntityFields(newItem, supplier);
                    _dbContext.Addresses.Add(newItem);
                    await _dbContext.SaveChangesAsync(cancellationToken);
                    // Nr is read after saving, so any key value the store sets during the save is
                    // the one returned.
                    return newItem.Nr;
                },
                error => Task.FromResult<ErrorOr<int?>>(error)
                );
        }
        #endregion
        #region [Update]
        public async Task<ErrorOr<Success>> UpdateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken)
        {
            // Existence is checked before uniqueness, and the uniqueness query excludes the row's
            // own Nr. Renaming "Acme" to "ACME" on the same supplier therefore passes, while using
            // another supplier's caption fails.
            return await (await EnsureExistAsync(_dbContext.Addresses.FirstOrDefaultAsync(x => x.Nr == supplier.Nr, cancellationToken))).MatchFirstAsync(
                async (oldAccount) => await (await CaptionMustBeUniqueAsync(_dbContext.Addresses.AnyAsync(x => x.Caption.ToLower() == supplier.Caption.ToLower() && x.Nr != supplier.Nr, cancellationToken))).MatchFirstAsync<ErrorOr<Success>>(
                    async capCheckResultOk =>
                    {
                        // The row was loaded without AsNoTracking, so the context tracks these
                        // field changes and SaveChangesAsync writes them.
                        UpdateEntityFields(oldAccount, supplier);
                        await _dbContext.SaveChangesAsync(cancellationToken);
                        return Result.Success;
                    },
                    error => Task.FromResult<ErrorOr<Success>>(error)
                    ),
                error => Task.FromResult<ErrorOr<Success>>(error)
                );
        }
        #endregion
        #region [Delete]
        public async Task<ErrorOr<Success>> DeleteSupplierAsync(int nr, CancellationToken cancellationToken)
        {
            return await (await EnsureExistAsync(_dbContext.Addresses.FirstOrDefaultAsync(x => x.Nr == nr, cancellationToken))).MatchFirstAsync<ErrorOr<Success>>(
                async (oldAccount) =>
                {
                    // Removes the tracked entity loaded above. The delete only reaches the
                    // database when the changes are saved.
                    _dbContext.Addresses.Remove(oldAccount);
                    await _dbContext.SaveChangesAsync(cancellationToken);
                    return Result.Success;
                },
                error => Task.FromResult<ErrorOr<Success>>(error)
                );
        }
        #endregion
        #region [Valudation]
        /// <summary>
        /// Takes a query task that has not been awaited yet. A true result means a duplicate
        /// caption exists and is turned into a Conflict error.
        /// </summary>
        private static async Task<ErrorOr<Success>> CaptionMustBeUniqueAsync(Task<bool> task)
        {
            if (await task) return Error.Conflict("General.Conflict", "CostCenter name must be unique");
            return Result.Success;
        }
        /// <summary>
        /// A null from the lookup becomes a Conflict error, and any found entity becomes the
        /// success value for the next step.
        /// </summary>
        private static async Task<ErrorOr<Address>> EnsureExistAsync(Task<Address> task)
        {
            var result = await task;
            if (result == null) return Error.Conflict("General.Conflict", "CostCenter is not found");
            return result;
        }
        #endregion

        /// <summary>
        /// Caption is copied unchanged, while a null in any other field becomes an empty string, so
        /// these columns never receive null from the DTO.
        /// </summary>
        private static void UpdateEntityFields(Address oldItem, SupplierDto costCenter)
        {
            oldItem.Caption = costCenter.Caption;
            oldItem.Address1 = costCenter.Address ?? string.Empty;
            oldItem.Email = costCenter.Email ?? string.Empty;
            oldItem.Fax = costCenter.Fax ?? string.Empty;
            oldItem.Rem = costCenter.Rem ?? string.Empty;
            oldItem.Tel = costCenter.Tel ?? string.Empty;
            oldItem.Text = costCenter.Text ?? string.Empty;
        }
    }
}
