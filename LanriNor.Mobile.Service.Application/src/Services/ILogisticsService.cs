using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Provides management for cost centers.
/// </summary>
public interface ILogisticsService
{
    /// <summary>
    /// Retrieves a list of cost centers after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetCostCentersAsync(ODataQueryOptions<Account> options);

    /// <summary>
    /// Retrieves a cost center.
    /// </summary>
    /// <param name="id">The cost center id.</param>
    /// <returns>An <see cref="IQueryable{Account}"/>.</returns>
    IQueryable<Account> GetCostCenter(int id);

    /// <summary>
    /// Creates a cost center.
    /// </summary>
    /// <param name="costCenter">The cost center model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the nr. of the created account.</returns>
    Task<ErrorOr<int?>> CreateCostCenterAsync(CostCenterDto costCenter, CancellationToken cancellationToken);

    /// <summary>
    /// Updates a cost center.
    /// </summary>
    /// <param name="costCenter">The cost center model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateCostCenterAsync(CostCenterDto costCenter, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a cost center.
    /// </summary>
    /// <param name="nr">The cost center account number.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> DeleteCostCenterAsync(int nr, CancellationToken cancellationToken);

    #region Cost Center Types

    /// <summary>
    /// Retrieves a list of accounts types after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetCostCenterTypesAsync(ODataQueryOptions<AccountType> options);

    /// <summary>
    /// Retrieves a cost center type.
    /// </summary>
    /// <param name="id">The cost center type id.</param>
    /// <returns>An <see cref="IQueryable{AccountType}"/>.</returns>
    IQueryable<AccountType> GetCostCenterType(int id);

    #endregion Cost Center Types

    #region Action Types

    /// <summary>
    /// Retrieves a list of action types after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetActionTypesAsync(ODataQueryOptions<ActionType> options);

    /// <summary>
    /// Retrieves a action type.
    /// </summary>
    /// <param name="id">The action type id.</param>
    /// <returns>An <see cref="IQueryable{ActionType}"/>.</returns>
    IQueryable<ActionType> GetActionType(int id);

    #endregion Action Types

    #region Suppliers

    /// <summary>
    /// Retrieves a list of suppliers after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetSuppliersAsync(ODataQueryOptions<Address> options);

    /// <summary>
    /// Retrieves a supplier.
    /// </summary>
    /// <param name="id">The supplier id.</param>
    /// <returns>An <see cref="IQueryable{Address}"/>.</returns>
    IQueryable<Address> GetSupplier(int id);

    /// <summary>
    /// Creates a supplier.
    /// </summary>
    /// <param name="supplier">The supplier model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the nr. of the created supplier.</returns>
    Task<ErrorOr<int?>> CreateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken);

    /// <summary>
    /// Updates a supplier.
    /// </summary>
    /// <param name="supplier">The supplier model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a supplier.
    /// </summary>
    /// <param name="nr">The supplier account number.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> DeleteSupplierAsync(int nr, CancellationToken cancellationToken);

    #endregion Suppliers

    #region Transactions

    /// <summary>
    /// Retrieves a list of transactions after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetTransactionsAsync(ODataQueryOptions<RoleActionAccount> options);

    /// <summary>
    /// Retrieves a transaction.
    /// </summary>
    /// <param name="id">The transaction id.</param>
    /// <returns>An <see cref="IQueryable{RoleActionAccount}"/>.</returns>
    IQueryable<RoleActionAccount> GetTransaction(int id);

    /// <summary>
    /// Creates a transaction.
    /// </summary>
    /// <param name="transaction">The transaction model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the nr. of the created transaction.</returns>
    Task<ErrorOr<int?>> CreateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken);

    /// <summary>
    /// Updates a transaction.
    /// </summary>
    /// <param name="transaction">The transaction model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a transaction.
    /// </summary>
    /// <param name="nr">The transaction number.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> DeleteTransactionAsync(int nr, CancellationToken cancellationToken);

    #endregion Transactions

    #region Transaction Types

    /// <summary>
    /// Retrieves a list of transaction types after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetTransactionTypesAsync(ODataQueryOptions<ActionType> options);

    /// <summary>
    /// Retrieves a transaction type.
    /// </summary>
    /// <param name="id">The transaction type id.</param>
    /// <returns>An <see cref="IQueryable{ActionType}"/>.</returns>
    IQueryable<ActionType> GetTransactionType(int id);

    #endregion Transaction Types

    #region Sites

    /// <summary>
    /// Retrieves a list of sites after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetSitesAsync(ODataQueryOptions<Site> options);

    /// <summary>
    /// Retrieves a site.
    /// </summary>
    /// <param name="id">The site id.</param>
    /// <returns>An <see cref="IQueryable{Site}"/>.</returns>
    IQueryable<Site> GetSite(int id);

    /// <summary>
    /// Creates a site.
    /// </summary>
    /// <param name="site">The site model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the nr. of the created site.</returns>
    Task<ErrorOr<int?>> CreateSiteAsync(Site site, CancellationToken cancellationToken);

    /// <summary>
    /// Updates a site.
    /// </summary>
    /// <param name="site">The site model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateSiteAsync(Site site, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a site.
    /// </summary>
    /// <param name="id">The site nr.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> DeleteSiteAsync(int id, CancellationToken cancellationToken);

    /// <summary>
    /// Adds a role to a site.
    /// </summary>
    /// <param name="siteNr">The site nr. of the site.</param>
    /// <param name="roleNr">The role nr. of the role.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or error.</returns>
    Task<ErrorOr<Success>> CreateRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a role from the role site table.
    /// </summary>
    /// <param name="siteNr">The site nr. of the site.</param>
    /// <param name="roleNr">The role nr. of the role.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or error.</returns>
    Task<ErrorOr<Success>> DeleteRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken);

    #endregion Sites
}
