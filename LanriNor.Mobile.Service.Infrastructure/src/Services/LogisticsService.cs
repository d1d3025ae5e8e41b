/*
 * Serves cost centers, their types, action types, suppliers, transactions, transaction types and
 * sites by forwarding each call to one of seven repositories held in fields. List reads pass a
 * fixed cache key, the entity type and a factory that calls the repository to the base class's
 * GetOrCreateAsync. Creates, updates and deletes wrap the repository call in the base class's
 * ExpireAsync, keyed only by the entity type. Single-item lookups and the role-site calls skip
 * both helpers and return the repository result as is.
 */
using System.Linq;
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Each resource maps to a shared entity type: cost centers to Account, their types to AccountType,
/// suppliers to Address, transactions to RoleActionAccount, and both action types and transaction
/// types to ActionType.
/// </summary>
internal class LogisticsService : ServiceBase, ILogisticsService
{
	/// <summary>
	/// Each repository is used only by the methods for its own resource and is never reassigned
	/// after construction.
	/// </summary>
	private readonly ICostCenterRepository _costCenterRepository;
	private readonly ICostCenterTypeRepository _costCenterTypeRepository;
	private readonly IActionTypeRepository _actionTypeRepository;
	private readonly ISupplierRepository _supplierRepository;
	private readonly ITransactionRepository _transactionRepository;
	private readonly ITransactionTypeRepository _transactionTypeRepository;
	private readonly ISiteRepository _siteRepository;

	/// <summary>
	/// Each constant is passed as the key to GetOrCreateAsync by exactly one list method, and none
	/// of them is built from the query options.
	/// </summary>
	private const string CACHE_KEY_COST_CENTERS = "CostCenters";
	private const string CACHE_KEY_COST_CENTER_TYPES = "CostCenterTypes";
	private const string CACHE_KEY_ACTION_TYPES = "ActionTypes";
	private const string CACHE_KEY_SUPPLIERS = "Suppliers";
	private const string CACHE_KEY_TRANSACTIONS = "Transactions";
	private const string CACHE_KEY_TRANSACTION_TYPES = "TransactionTypes";
	private const string CACHE_KEY_SITES = "Sites";

	/// <summary>
	/// The logger, memory cache, HTTP context accessor and JSON serializer go to ServiceBase, which
	/// owns the GetOrCreateAsync and ExpireAsync helpers used below; the repositories are kept
	/// here.
	/// </summary>
	public LogisticsService(
		ILogger<LogisticsService> logger,
		IMemoryCache cache,
		IHttpContextAccessor httpContextAccessor,
		IJsonSerialization jsonSerialization,
		ICostCenterRepository costCenterRepository,
		ICostCenterTypeRepository costCenterTypeRepository,
		IActionTypeRepository actionTypeRepository,
		ISupplierRepository supplierRepository,
		ITransactionRepository transactionRepository,
		ITransactionTypeRepository transactionTypeRepository,
		ISiteRepository siteRepository)
		: base(logger, cache, httpContextAccessor, jsonSerialization)
	{
		_costCenterRepository = costCenterRepository;
		_costCenterTypeRepository = costCenterTypeRepository;
		_actionTypeRepository = actionTypeRepository;
		_supplierRepository = supplierRepository;
		_transactionRepository = transactionRepository;
		_transactionTypeRepository = transactionTypeRepository;
		_siteRepository = siteRepository;
	}

	/// <summary>
	/// The repository call and ToErrorOr run synchronously, so Task.FromResult only wraps the
	/// outcome to fit the asynchronous factory that GetOrCreateAsync expects; the same shape
	/// repeats for every list read below.
	/// </summary>
	public async Task<ErrorOr<ODataResult>> GetCostCentersAsync(ODataQueryOptions<Account> options)
	{
		return await GetOrCreateAsync<Account, ODataResult>(CACHE_KEY_COST_CENTERS, () =>
		{
			return Task.FromResult(_costCenterRepository.GetCostCenters(options).ToErrorOr());
		}, true);
	}

	/// <summary>
	/// Hands back the repository's query unchanged, without going through either base helper; it is
	/// not run here, so whoever enumerates the result executes it.
	/// </summary>
	public IQueryable<Account> GetCostCenter(int id)
	{
		return _costCenterRepository.GetCostCenter(id);
	}

	/// <summary>
	/// The create runs inside ExpireAsync with Account as the type argument, the same entity type
	/// the cost center list read passes to GetOrCreateAsync; the result is returned as the
	/// repository produced it.
	/// </summary>
	public async Task<ErrorOr<int?>> CreateCostCenterAsync(CostCenterDto costCenter, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Account, int?>(() =>
		{
			return _costCenterRepository.CreateCostCenter(costCenter, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> UpdateCostCenterAsync(CostCenterDto costCenter, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Account, Success>(() =>
		{
			return _costCenterRepository.UpdateCostCenter(costCenter, cancellationToken);
		});
	}

	/// <summary>
	/// The parameter is passed straight to the repository delete without any checks here.
	/// </summary>
	public async Task<ErrorOr<Success>> DeleteCostCenterAsync(int nr, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Account, Success>(() =>
		{
			return _costCenterRepository.DeleteCostCenter(nr, cancellationToken);
		});
	}

	/// <summary>
	/// Cost center types are read-only here: only a list read and a single-item lookup exist, with
	/// no write methods.
	/// </summary>
	public async Task<ErrorOr<ODataResult>> GetCostCenterTypesAsync(ODataQueryOptions<AccountType> options)
	{
		return await GetOrCreateAsync<AccountType, ODataResult>(CACHE_KEY_COST_CENTER_TYPES, () =>
		{
			return Task.FromResult(_costCenterTypeRepository.GetCostCenterTypes(options).ToErrorOr());
		}, true);
	}

	public IQueryable<AccountType> GetCostCenterType(int id)
	{
		return _costCenterTypeRepository.GetCostCenterType(id);
	}

	public async Task<ErrorOr<ODataResult>> GetActionTypesAsync(ODataQueryOptions<ActionType> options)
	{
		return await GetOrCreateAsync<ActionType, ODataResult>(CACHE_KEY_ACTION_TYPES, () =>
		{
			return Task.FromResult(_actionTypeRepository.GetActionTypes(options).ToErrorOr());
		}, true);
	}

	public IQueryable<ActionType> GetActionType(int id)
	{
		return _actionTypeRepository.GetActionType(id);
	}

	/// <summary>
	/// Suppliers use Address as the entity type for both the cached read and the ExpireAsync writes
	/// below.
	/// </summary>
	public async Task<ErrorOr<ODataResult>> GetSuppliersAsync(ODataQueryOptions<Address> options)
	{
		return await GetOrCreateAsync<Address, ODataResult>(CACHE_KEY_SUPPLIERS, () =>
		{
			return Task.FromResult(_supplierRepository.GetSuppliers(options).ToErrorOr());
		}, true);
	}

	public IQueryable<Address> GetSupplier(int id)
	{
		return _supplierRepository.GetSupplier(id);
	}

	/// <summary>
	/// The repository method names for suppliers, transactions and sites end in Async, and the
	/// lambda returns their result directly to ExpireAsync without awaiting it inside.
	/// </summary>
	public async Task<ErrorOr<int?>> CreateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Address, int?>(() =>
		{
			return _supplierRepository.CreateSupplierAsync(supplier, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> UpdateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Address, Success>(() =>
		{
			return _supplierRepository.UpdateSupplierAsync(supplier, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> DeleteSupplierAsync(int nr, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Address, Success>(() =>
		{
			return _supplierRepository.DeleteSupplierAsync(nr, cancellationToken);
		});
	}

	/// <summary>
	/// Transactions are handled as RoleActionAccount entities for the cached read and for every
	/// write.
	/// </summary>
	public async Task<ErrorOr<ODataResult>> GetTransactionsAsync(ODataQueryOptions<RoleActionAccount> options)
	{
		return await GetOrCreateAsync<RoleActionAccount, ODataResult>(CACHE_KEY_TRANSACTIONS, () =>
		{
			return Task.FromResult(_transactionRepository.GetTransactions(options).ToErrorOr());
		}, true);
	}

	public IQueryable<RoleActionAccount> GetTransaction(int id)
	{
		return _transactionRepository.GetTransaction(id);
	}

	public async Task<ErrorOr<int?>> CreateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken)
	{
		return await ExpireAsync<RoleActionAccount, int?>(() =>
		{
			return _transactionRepository.CreateTransactionAsync(transaction, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> UpdateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken)
	{
		return await ExpireAsync<RoleActionAccount, Success>(() =>
		{
			return _transactionRepository.UpdateTransactionAsync(transaction, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> DeleteTransactionAsync(int nr, CancellationToken cancellationToken)
	{
		return await ExpireAsync<RoleActionAccount, Success>(() =>
		{
			return _transactionRepository.DeleteTransactionAsync(nr, cancellationToken);
		});
	}

	/// <summary>
	/// Both this method and GetActionTypesAsync pass ActionType as the type argument, but under
	/// different cache keys.
	/// </summary>
	public async Task<ErrorOr<ODataResult>> GetTransactionTypesAsync(ODataQueryOptions<ActionType> options)
	{
		return await GetOrCreateAsync<ActionType, ODataResult>(CACHE_KEY_TRANSACTION_TYPES, () =>
		{
			return Task.FromResult(_transactionTypeRepository.GetTransactionTypes(options).ToErrorOr());
		}, true);
	}

	public IQueryable<ActionType> GetTransactionType(int id)
	{
		return _transactionTypeRepository.GetTransactionType(id);
	}

	/// <summary>
	/// Sites use the Site entity itself for the query options and for the create and update inputs,
	/// with no separate DTO.
	/// </summary>
	public async Task<ErrorOr<ODataResult>> GetSitesAsync(ODataQueryOptions<Site> options)
	{
		return await GetOrCreateAsync<Site, ODataResult>(CACHE_KEY_SITES, () =>
		{
			return Task.FromResult(_siteRepository.GetSites(options).ToErrorOr());
		}, true);
	}

	public IQueryable<Site> GetSite(int id)
	{
		return _siteRepository.GetSite(id);
	}

	/// <summary>
	/// The Site entity passed in goes straight to the repository, unlike cost centers, suppliers
	/// and transactions, which are given as DTOs.
	/// </summary>
	public async Task<ErrorOr<int?>> CreateSiteAsync(Site site, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Site, int?>(() =>
		{
			return _siteRepository.CreateSiteAsync(site, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> UpdateSiteAsync(Site site, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Site, Success>(() =>
		{
			return _siteRepository.UpdateSiteAsync(site, cancellationToken);
		});
	}

	public async Task<ErrorOr<Success>> DeleteSiteAsync(int id, CancellationToken cancellationToken)
	{
		return await ExpireAsync<Site, Success>(() =>
		{
			return _siteRepository.DeleteSiteAsync(id, cancellationToken);
		});
	}

	/// <summary>
	/// Adds a link between a site and a role; unlike the other Site writes, this call goes straight
	/// to the repository and is not wrapped in ExpireAsync.
	/// </summary>
	public async Task<ErrorOr<Success>> CreateRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken)
	{
		return await _siteRepository.CreateRoleSiteAsync(siteNr, roleNr, cancellationToken);
	}

	/// <summary>
	/// Removes the link between a site and a role, also calling the repository directly instead of
	/// through ExpireAsync.
	/// </summary>
	public async Task<ErrorOr<Success>> DeleteRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken)
	{
		return await _siteRepository.DeleteRoleSiteAsync(siteNr, roleNr, cancellationToken);
	}
}
