/*
 * Turns logistics actions (issues, transfers, receipts, corrections, orders) into stock changes
 * and stored action rows. Each request is validated into a domain action and handed to
 * TransactFlowAsync, which runs inside TransactionContextAsync with the shared WTDataDbContext.
 * The flow resolves both cost centers and creates a counter cost center for inventory corrections
 * when needed. It then loads the site part or parts and lets the DoTransaction rule chain pick the
 * matching booking, which updates quantities and the action state. Receipts against a commission
 * also lower the open debit of the order action, and finally actions and site parts are saved. All
 * database work reaches the static flow only through delegates built by the instance factory
 * methods here.
 */
using System.Linq.Expressions;
using ErrorOr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Dtos.LogisticsTransaction;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain;
using LanriNor.Mobile.Service.Domain.Models.Actions;
using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using LanriNor.Mobile.Service.Domain.Models.Logistics;
using LanriNor.Mobile.Service.Domain.Models.LogisticsTransactions;
using LanriNor.Mobile.Service.Domain.Models.SiteParts;
using LanriNor.Mobile.Service.Domain.Models.TransactSiteParts;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Service.Domain.Models;
using Action = LanriNor.Mobile.Shared.Domain.Entities.Data.Action;
using ActionType = LanriNor.Mobile.Service.Domain.Models.Actions.ActionType;
using SitePart = LanriNor.Mobile.Service.Domain.Models.SiteParts.SitePart;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Every delegate built here captures the same _dbContext, so all lookups and saves in one flow
/// share its change tracker.
/// </summary>
internal class TransactionService : InfrastructureBase, ITransactionService
{
    private readonly WTDataDbContext _dbContext;
    /// <summary>
    /// Supplies the captions of the counter cost centers used by inventory corrections, read
    /// through the keys passed in DoTransactFlowAsync.
    /// </summary>
    private readonly IConfiguration _configuration;
    
	public TransactionService(ILogger<TransactionService> logger, WTDataDbContext dbContext, IConfiguration configuration) : base(logger)
	{
		_dbContext = dbContext;
		_configuration = configuration;
	}

	/// <summary>
	/// Validation errors come back inside the result DTO before any transaction is opened. Flow
	/// errors are also wrapped in the DTO through ToTransactResult instead of being returned as
	/// ErrorOr errors.
	/// </summary>
	public async Task<ErrorOr<TransactionResultDto>> ProcessTransactionAsync(UnValidatedActionDto action, CancellationToken cancellationToken = default)
	{

        var result = action.ToDomainObject();

        if (!result.IsOk())
        {
            return action.ToTransactResult(null, result.Error);
        }

        return await TransactionContextAsync<TransactionResultDto>(_dbContext, async () =>
        {
            var b = await DoTransactFlowAsync(result.Ok, cancellationToken);

			if (b.IsOk())
            {
                return action.ToTransactResult(b);
            }
            return action.ToTransactResult(null, b.Error.ToDomainError());


		}, cancellationToken);
    }

	/// <summary>
	/// The whole batch runs in a single TransactionContextAsync call, not one call per action.
	/// </summary>
	public async Task<ErrorOr<TransactionResultDto>> ProcessTransactionsAsync(List<UnValidatedActionDto> actions, CancellationToken cancellationToken = default)
	{
		return await TransactionContextAsync(_dbContext, () => ExecuteProcessTransactionsAsync(actions, cancellationToken), cancellationToken);
	}

	/// <summary>
	/// Actions are processed in order, and each one receives the Tid of the previous result, so a
	/// batch is booked under one transaction id. An empty list gives a "No result" failure. If an
	/// action fails, the loop stops and its error becomes an ErrorOr failure. Example: with three
	/// actions where the second fails, the third is never processed and the second's error is
	/// returned.
	/// </summary>
	private async Task<ErrorOr<TransactionResultDto>> ExecuteProcessTransactionsAsync(List<UnValidatedActionDto> actions, CancellationToken cancellationToken)
	{
		TransactionResultDto? lastResult = null;

		foreach (var action in actions)
		{
			// The error is checked at the top of the next pass, so the loop stops right after the
			// failing action.
			if (lastResult is { Error: not null })
			{
				break;
			}
			lastResult = await ProcessSingleActionAsync(action, lastResult, cancellationToken);
		}

		// Reached only when the list was empty, because any processed action sets lastResult.
		if (lastResult is null)
		{
			return Error.Failure("General.Failure", "No result");
		}

		if (lastResult.Error is not null)
		{
			return Error.Failure("General.Failure", lastResult.Error);
		}

		return lastResult;
	}

	private async Task<TransactionResultDto> ProcessSingleActionAsync(UnValidatedActionDto action, TransactionResultDto? previousResult, CancellationToken cancellationToken)
	{
		// The DTO's own Tid is always replaced. The first action gets null, and each later one
		// gets the Tid of the result before it.
		var modifiedAction = action with { Tid = previousResult?.Tid };

		var ado = modifiedAction.ToDomainObject();
		
		if (!ado.IsOk())
		{
			// The result is built from the original action, not the copy whose Tid was replaced.
			return action.ToTransactResult(null, ado.Error);
		}

		var b = await DoTransactFlowAsync(ado.Ok, cancellationToken);
		if (b.IsOk())
		{
			return action.ToTransactResult(b);
		}
		
		return action.ToTransactResult(null, b.Error.ToDomainError());
	}

    /// <summary>
    /// Turns a null lookup into the CostCenterDoesNotExist error. The caller then gets exactly one
    /// of the cost center or the error.
    /// </summary>
    static async Task<(CostCenter? Value, TransactError? Error)> EnsureGetCostCenterAsync(GetCostCenterByNrAsyncDelegate getCostCenterAsync, CostCenterNr nr, CancellationToken cancellationToken)
    {
        var accountResult = await getCostCenterAsync(nr, cancellationToken);

        return accountResult is not null ?
            (accountResult, null) :
            (null, CostCenterDoesNotExist.Instance);
    }

    /// <summary>
    /// Plugs the database-backed delegates into the static flow. The two configuration lambdas read
    /// the counter captions only when the flow asks for them. GetCostCenterAsync is built twice:
    /// once for the flow and once for GetActionAsync, which needs it to map stored actions.
    /// </summary>
    async Task<Result<Tid, TransactError>> DoTransactFlowAsync(UnValidatedAction unValidAction, CancellationToken cancellationToken)
    {
        return await TransactFlowAsync(unValidAction)(
                GetCostCenterAsync(),
                () => _configuration["WTSettings:UnderStockCostCenterName"],
                () => _configuration["WTSettings:SpentCostCenterName"],
                GetOrCreateCostCenterAsync(),
                GetSitePartAsync(),
                GetActionAsync(GetCostCenterAsync()),
                DoTransaction(),
                SaveNewActionsAsync(),
                SaveSitePartsAsync(),
                cancellationToken);
    }

    /// <summary>
    /// Returns a delegate, so the flow never touches the database itself. It proceeds in this
    /// order: resolve cost centers, add a counter, load site parts, build the action, run the rule
    /// chain, adjust the order debit, save actions, save site parts. Any failure before the saves
    /// returns an error with nothing written by the flow, except a counter cost center that was
    /// already created.
    /// </summary>
    internal static TransactFlowDelegateAsync TransactFlowAsync(UnValidatedAction unValidAction)
	{
        return async (getCostCenterByNrAsync, getUnderCorrectionCostCenterNameAsync, getSpentCostCenterNameAsync, getOrCreateCostCenterAsync, getSitePartAsync, getActionAsync, doTransact, saveNewActionsAsync, saveOrNewSitePartsAsync, cancellationToken) =>
        {
            var (fromCostCenter, fromError) = await EnsureGetCostCenterAsync(getCostCenterByNrAsync, unValidAction.From, cancellationToken);
            var (toCostCenter, toError) = await EnsureGetCostCenterAsync(getCostCenterByNrAsync, unValidAction.To, cancellationToken);

            // An inventory correction whose counter account is missing books against the configured
            // correction (inflow) or spent (outflow) cost center of the stock's site, created when missing.
            Result<CostCenter, Exception>? counter = unValidAction.Type switch
            {
                ActionType.IncreaseInventory when fromCostCenter is null && toCostCenter is not null =>
                    await getOrCreateCostCenterAsync(toCostCenter.SiteNr, (int)CostCenterTypes.Inflow, getUnderCorrectionCostCenterNameAsync(), cancellationToken),
                ActionType.ReduceInventory or ActionType.Scrap when toCostCenter is null && fromCostCenter is not null =>
                    await getOrCreateCostCenterAsync(fromCostCenter.SiteNr, (int)CostCenterTypes.Outflow, getSpentCostCenterNameAsync(), cancellationToken),
                _ => null
            };
            // The counter is only set when exactly one side was missing: From for
            // IncreaseInventory, To for ReduceInventory or Scrap. Example: IncreaseInventory with
            // an unknown From and a stock To at site 3 uses the Inflow account named by
            // UnderStockCostCenterName at site 3 as From.
            if (counter is { } c)
            {
                // A failed get-or-create aborts the flow, and its Exception is cast to
                // GetOrCreateCostCenterError.
                if (!c.IsOk()) return new Result<Tid, TransactError>(null, (GetOrCreateCostCenterError)c.Error);
                // A null From can only come from the IncreaseInventory case, so otherwise the
                // counter fills To.
                if (fromCostCenter is null) (fromCostCenter, fromError) = (c.Ok, null);
                else (toCostCenter, toError) = (c.Ok, null);
            }
            // Any lookup error still left after the counter step ends the flow. The From error is
            // reported ahead of the To error.
            if ((fromError ?? toError) is { } costCenterError)
            {
                return new Result<Tid, TransactError>(null, costCenterError);
            }

            // The source site part is looked up by the From cost center's site and the action's
            // part number. If it is missing, the flow ends with SitePartNotFound.
            var sitePart = (await getSitePartAsync((fromCostCenter.SiteNr, unValidAction.PartNr),cancellationToken))!;
            if(sitePart == null){
				return new Result<Tid, TransactError>(null, SitePartNotFound.Instance);
            }
            SitePart? toSitePart = null;
            // A second site part is loaded for every Transfer, even within one site, and for any
            // move across sites. If that lookup finds nothing, toSitePart stays null and the
            // bundle falls back to an internal site part.
            if (unValidAction.Type == ActionType.Transfer || (toCostCenter.SiteNr != fromCostCenter.SiteNr))
            {
                toSitePart = await getSitePartAsync((toCostCenter.SiteNr, unValidAction.PartNr),cancellationToken)!;
            }
            
            // A new action starts with no Nr, StartDate set to now, state None and no debit. The
            // rules and the save step fill in the rest.
            Domain.Models.Actions.Action action = new(
                null,
                unValidAction.TID,
                sitePart.PartId,
                unValidAction.Type,
                fromCostCenter,
                toCostCenter,
				DateTime.Now,
                null,
                ActionState.None,
                unValidAction.Value,
                null,
                unValidAction.UserName,
                unValidAction.Comment,
                unValidAction.CommissionNr,
                unValidAction.OrderInfo
            );
            
            // Carrying two site parts is what lets TryTransferStockToStock match. Every other rule
            // needs the internal single-site form.
            ITransactSitePart add = toSitePart is not null ?
                new TransferSitePart(sitePart, toSitePart) :
                new InternalTransactSitePart(sitePart);

            var transactButdle = new TransactBundle(action, add);
            
            // Returns either the updated bundle from the first matching rule, or that rule's error
            // or TransactionIsNotSupportted.
            var transactResult = doTransact(transactButdle);

            if (!transactResult.IsOk())
            {
                return new Result<Tid, TransactError>(null, transactResult.Error);
            }

            // The operation starts with only the booked action. DecreaseDebitWhenReceiveAsync may
            // append the updated order action to it.
            var debitOperation = new DebitOperation(transactResult.Ok.SitePart, [transactResult.Ok.Action]);

            var decResult = await DecreaseDebitWhenReceiveAsync(getActionAsync, action, debitOperation, cancellationToken);
			if (!decResult.IsOk())
			{
				return new Result<Tid, TransactError>(null, decResult.Error);
			}

            // The booked action is saved first, so the returned tid is the one chosen for it.
            var tid = await saveNewActionsAsync(decResult.Ok.Actions, cancellationToken);

            // Only the site parts carried by the bundle are saved: one for internal bookings,
            // source and target for transfers.
            IEnumerable<SitePart> sitePartsToSave = [];
            if (decResult.Ok.TransactSitePart is InternalTransactSitePart internalTransactSitePart)
            {
                sitePartsToSave = 
                    [internalTransactSitePart.Value];
            }
            else if (decResult.Ok.TransactSitePart is TransferSitePart transferSitePart)
            {
                sitePartsToSave =
                    [transferSitePart.Value.Item1, transferSitePart.Value.Item2];
            }
            
            await saveOrNewSitePartsAsync(sitePartsToSave, cancellationToken);
            
            return new Result<Tid, TransactError>(tid, null);
        };
	}

    /// <summary>
    /// Marks an action completed at once, with start and end taken from the local clock.
    /// </summary>
    static Domain.Models.Actions.Action SetInstantDone(Domain.Models.Actions.Action action) =>
	    action with
		{
			StartDate = DateTime.Now,
			EndDate = DateTime.Now,
			State = ActionState.Done
		};

    /// <summary>
    /// Rules are tried in order, and the first one that returns a non-null result wins, including
    /// its error. A rule returns null when the action type, the cost center types or the site part
    /// shape don't match. Two rules match on cost center types alone for any action type, so their
    /// place in the order matters when new rules are added.
    /// </summary>
    internal static DoTransactDelegate DoTransaction()
    {
        return bundle =>
        {
            if (TryIssueStockToAvailability(bundle) is { } issued) return issued;

            if (TryTransferStockToStock(bundle) is { } transferred) return transferred;

            if (TryReduceOrScrapStockToOutflow(bundle) is { } reducedOrScrapped) return reducedOrScrapped;

            if (TryReceiveOrIncreaseInventoryToStock(bundle) is { } received) return received;

            if (TryExternalServiceOrPurchaseToOrders(bundle) is { } ordered) return ordered;

            if (TryAvailabilityToOutflow(bundle) is { } toOutflow) return toOutflow;

            if (TryAvailabilityToAvailability(bundle) is { } moved) return moved;

            if (TryReturnAvailabilityToStock(bundle) is { } returned) return returned;

            return new Result<TransactBundle, TransactError>(null, TransactionIsNotSupportted.Instance);
        };
    }

    /// <summary>
    /// An issue from stock to availability lowers only Available and leaves Stock unchanged.
    /// Example: Available 10, issue 3 gives 7. The physical Stock is reduced later by an
    /// availability-to-outflow booking.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryIssueStockToAvailability(TransactBundle bundle)
    {
        var action = bundle.Action;
        if (action.Type != ActionType.Issue) return null;
        if (action.From.Type != CostCenterTypes.Stock) return null;
        if (action.To.Type != CostCenterTypes.Availability) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;
        
        return new Result<TransactBundle, TransactError>(bundle with
        {
            Action = SetInstantDone(action),
            SitePart = (InternalTransactSitePart)(internalTransactSitePart.Value with
            {
                Available = internalTransactSitePart.Value.Available - action.Value
            })
        }, null);
    }

    /// <summary>
    /// Within one site the action is only marked done and the quantities stay unchanged. Across
    /// sites both Available and Stock move. Example: the source has Stock 20 and Available 15, the
    /// target has 0 and 0, and Value is 5, so the source becomes 15/10 and the target 5/5. The new
    /// pair is assigned to the same TransferSitePart instance that the incoming bundle holds.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryTransferStockToStock(TransactBundle bundle)
    {
        var action = bundle.Action;
        if (action.Type != ActionType.Transfer) return null;
        if (action.From.Type != CostCenterTypes.Stock) return null;
        if (action.To.Type != CostCenterTypes.Stock) return null;
        if (bundle.SitePart is not TransferSitePart transferSitePart) return null;

        var transferBundle = bundle with { Action = SetInstantDone(action) };
        var sp = transferSitePart.Value;
        if (sp.Item1.SiteNr == sp.Item2.SiteNr) return new Result<TransactBundle, TransactError>(transferBundle, null);
        transferSitePart.Value = sp with
        {
            Item1 = sp.Item1 with
            {
                Available = sp.Item1.Available - action.Value,
                Stock = sp.Item1.Stock - action.Value
            },
            Item2 = sp.Item2 with
            {
                Available = sp.Item2.Available + action.Value,
                Stock = sp.Item2.Stock + action.Value
            }

        };
        transferBundle = transferBundle with { SitePart = transferSitePart };
        return new Result<TransactBundle, TransactError>(transferBundle, null);
    }

    /// <summary>
    /// Rejects the booking when Value exceeds Stock, so Stock cannot go below zero here. Example:
    /// Stock 4 with Value 5 gives StockIsTooLow, while Value 4 leaves Stock 0 and lowers Available
    /// by 4.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryReduceOrScrapStockToOutflow(TransactBundle bundle)
    {
        var action = bundle.Action;
        if (action.Type != ActionType.ReduceInventory && action.Type != ActionType.Scrap) return null;
        if (action.From.Type != CostCenterTypes.Stock) return null;
        if (action.To.Type != CostCenterTypes.Outflow) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;


        if (action.Value > internalTransactSitePart.Value.Stock)
        {
            return new Result<TransactBundle, TransactError>(null, StockIsTooLow.Instance);
        }

        return new Result<TransactBundle, TransactError>(bundle with
        {
            Action = SetInstantDone(action),
            SitePart = (InternalTransactSitePart)(internalTransactSitePart.Value with
            {
                Available = internalTransactSitePart.Value.Available - action.Value,
                Stock = internalTransactSitePart.Value.Stock - action.Value
            })
        }, null);
    }

    /// <summary>
    /// Accepts a receipt from orders, or an increase from inflow or outflow, into stock. Both
    /// Available and Stock go up by Value. EndDate is set in both cases, but only Receive is marked
    /// Done, and an increase keeps its earlier state.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryReceiveOrIncreaseInventoryToStock(TransactBundle bundle)
    {
        var action = bundle.Action;
        var fromOk = (action.Type == ActionType.Receive && action.From.Type == CostCenterTypes.Orders)
                     || (action.Type == ActionType.IncreaseInventory
                         && (action.From.Type == CostCenterTypes.Inflow || action.From.Type == CostCenterTypes.Outflow));
        if (!fromOk) return null;

        if (action.To.Type != CostCenterTypes.Stock) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;


        return new Result<TransactBundle, TransactError>(bundle with
        {
            Action = action with
            {
                EndDate = DateTime.Now,
                State = action.Type == ActionType.Receive ? ActionState.Done : action.State
            },
            SitePart = (InternalTransactSitePart)(internalTransactSitePart.Value with
            {
                Available = internalTransactSitePart.Value.Available + action.Value,
                Stock = internalTransactSitePart.Value.Stock + action.Value
            })
        }, null);
    }

    /// <summary>
    /// Orders change no quantities. The action is set to Planned and its Debit to Value, which is
    /// the amount still to be received and is lowered later by DecreaseDebitWhenReceiveAsync.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryExternalServiceOrPurchaseToOrders(TransactBundle bundle)
    {
        var action = bundle.Action;
        var fromOk = (action.Type == ActionType.ExternalService && action.From.Type == CostCenterTypes.Outflow)
                     || (action.Type == ActionType.Purchase
                         && (action.From.Type == CostCenterTypes.Availability ||
                             action.From.Type == CostCenterTypes.Inflow));
        if (!fromOk) return null;

        if (action.To.Type != CostCenterTypes.Orders) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;

        var result = bundle with { Action = action with { State = ActionState.Planned, Debit = action.Value } };

        return new Result<TransactBundle, TransactError>(result, null);
    }

    /// <summary>
    /// Lowers only Stock. The matching issue already lowered Available. Example: issue 3 then
    /// consume 3 gives Available −3 at issue and Stock −3 here.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryAvailabilityToOutflow(TransactBundle bundle)
    {
        var action = bundle.Action;
        if (action.From.Type != CostCenterTypes.Availability) return null;
        if (action.To.Type != CostCenterTypes.Outflow) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;

        return new Result<TransactBundle, TransactError>(bundle with
        {
            Action = SetInstantDone(action),
            SitePart = (InternalTransactSitePart)(internalTransactSitePart.Value with
            {
                Stock = internalTransactSitePart.Value.Stock - action.Value
            })
        }, null);
    }

    /// <summary>
    /// Moves between availability accounts only complete the action and leave the site part
    /// unchanged.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryAvailabilityToAvailability(TransactBundle bundle)
    {
        var action = bundle.Action;
        if (action.From.Type != CostCenterTypes.Availability) return null;
        if (action.To.Type != CostCenterTypes.Availability) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;

        return new Result<TransactBundle, TransactError>(bundle with
        {
            Action = SetInstantDone(action),
            SitePart = (InternalTransactSitePart)internalTransactSitePart.Value
        }, null);
    }

    /// <summary>
    /// Reverses an issue by raising Available by Value. Stock stays unchanged because the issue
    /// never lowered it.
    /// </summary>
    static Result<TransactBundle, TransactError>? TryReturnAvailabilityToStock(TransactBundle bundle)
    {
        var action = bundle.Action;
        if (action.Type != ActionType.Return) return null;
        if (action.From.Type != CostCenterTypes.Availability) return null;
        if (action.To.Type != CostCenterTypes.Stock) return null;
        if (bundle.SitePart is not InternalTransactSitePart internalTransactSitePart) return null;

        return new Result<TransactBundle, TransactError>(bundle with
        {
            Action = SetInstantDone(action),
            SitePart = (InternalTransactSitePart)(internalTransactSitePart.Value with
            {
                Available = internalTransactSitePart.Value.Available + action.Value
            })
        }, null);
    }



    static ((ITransactSitePart, IEnumerable<Domain.Models.Actions.Action>)? Data, TransactError? Error) ContinueTransact(
    Func<Domain.Models.Actions.Action, ITransactSitePart, bool> checkContinue,
    Domain.Models.Actions.Action newAction,
    (ITransactSitePart data, IEnumerable<Domain.Models.Actions.Action> actions) data
)
    {

        if (checkContinue(newAction, data.data))
        {
            var r = DoTransaction()(new TransactBundle(newAction, data.data));

            if (r.IsOk())
            {
                var actions = data.actions.ToList();
                actions.Add(r.Ok.Action);
                return (new(r.Ok.SitePart, actions), null);
            }


            return (null, r.Error);

        }

        return (new(data.data, data.actions), null);
    }

    /// <summary>
    /// Only a Receive from orders into stock that carries a commission number touches an order. The
    /// first stored action with that commission number and part is taken as the order. Its Debit is
    /// lowered by the received Value and floored at zero. Example: Debit 10 with receipt 4 gives 6,
    /// and receipt 12 gives 0. A missing order gives ActionNotFound and a null Debit gives
    /// ReceiveFailed. Every other action passes through unchanged.
    /// </summary>
    static async Task<Result<DebitOperation, TransactError>> DecreaseDebitWhenReceiveAsync(
        GetActionAsyncDelegate getActionAsync,
        Domain.Models.Actions.Action originalAction,
        DebitOperation debitOperation,
        CancellationToken cancellationToken)
    {
        if (originalAction.Type == ActionType.Receive && originalAction.From.Type == CostCenterTypes.Orders && originalAction.To.Type == CostCenterTypes.Stock)
        {
            if (originalAction.CommissionNr.HasValue)
            {
                var orderAction = await getActionAsync((CommisionNr)originalAction.CommissionNr.Value, originalAction.PartNr, cancellationToken);
                if (orderAction is null)
                {
                    return new Result<DebitOperation, TransactError>(null, ActionNotFound.Instance);
                }

                if (orderAction.Debit is not null)
                {
                    var debit = orderAction.Debit.Value - originalAction.Value;
                    var newDebit = debit > 0 ? debit : 0;

                    var list = debitOperation.Actions.ToList();
                    list.Add(orderAction with { Debit = newDebit });
                    return new Result<DebitOperation, TransactError>(debitOperation with { Actions = list }, null);
                }
                else
                    return new Result<DebitOperation, TransactError>(null, new ReceiveFailed("Debit is null"));

            }
        }

        return new Result<DebitOperation, TransactError>(debitOperation, null);
    }

    /// <summary>
    /// AccountTypeNr is cast directly to CostCenterTypes, so account type numbers must line up with
    /// the enum values.
    /// </summary>
    static Domain.Models.CostCenters.CostCenter MapAccountToCostCenter(Account account)
    {
        return new Domain.Models.CostCenters.CostCenter((CostCenterNr)account.Nr, (SiteNr)account.SiteNr, account.Caption, (CostCenterTypes)account.AccountTypeNr);
    }

    /// <summary>
    /// Returns null when no account has the number. EnsureGetCostCenterAsync turns that into
    /// CostCenterDoesNotExist.
    /// </summary>
    GetCostCenterByNrAsyncDelegate GetCostCenterAsync()
    {
        return async (nr, cancellationToken) =>
        {
            var account = await _dbContext.Accounts.
                Include(x => x.Locations).
                FirstOrDefaultAsync(x => x.Nr == nr.Value, cancellationToken);
            if (account is not null)
            {
                return MapAccountToCostCenter(account);
            }
            return null!;
        };        
    }

	/// <summary>
	/// An existing account is matched by site and caption only. If an account with that caption
	/// exists under another type, it is returned unchanged. A new account is saved straight away,
	/// before it is mapped. Any exception comes back as a wrapped error, not thrown.
	/// </summary>
	GetOrCreateCostCenterDelegateAsync GetOrCreateCostCenterAsync()
	{
		return async (siteNr, accountTypeNr, caption, cancellationToken) =>
		{
			try
			{					
				var account = await _dbContext.Accounts
					.FirstOrDefaultAsync(x => x.SiteNr == siteNr.Value && x.Caption == caption.Value, cancellationToken);
					
				if (account is not null)
				{
					return new Result<CostCenter, Exception>(MapAccountToCostCenter(account), null);
				}
				
				account = new Account
				{
					SiteNr = siteNr,
					AccountTypeNr = (int)accountTypeNr,
					Caption = caption,
				};
				
				_dbContext.Accounts.Add(account);
				await _dbContext.SaveChangesAsync(cancellationToken);
					
				return new Result<CostCenter, Exception>(MapAccountToCostCenter(account), null);
			}
			catch (Exception e)
			{
				return new Result<CostCenter, Exception>(null, new Exception("Failed to create cost center", e));
			}
		};
	}

    /// <summary>
    /// The key tuple is (site number, part number), and the result is null when no row matches.
    /// </summary>
    GetSitePartDelegateAsync GetSitePartAsync()
    {
        return async (data, cancellationToken) =>
        {
            var sitePart = await _dbContext.SiteParts.
                Include(x => x.Part).
                FirstOrDefaultAsync(x => x.SiteNr == (int)data.Item1 && x.PartId == (int)data.Item2, cancellationToken);
            return sitePart!;
        };
    }

    /// <summary>
    /// Takes the first action row with the commission number and part, with no ordering. It returns
    /// null when either stored cost center can't be resolved. A missing start date maps to default,
    /// and OrderInfo is only built when an address number is present.
    /// </summary>
    GetActionAsyncDelegate GetActionAsync(GetCostCenterByNrAsyncDelegate getCostCenterAsync)
    {
        return async (commissionNr, partNr, cancellationToken) =>
        {
            var entity = await _dbContext.Actions
                .Where(a => a.CommissionNr == (int)commissionNr && a.PartId == (int)partNr)
                .FirstOrDefaultAsync(cancellationToken);

            if (entity == null) return null;

            var fromCostCenter = await getCostCenterAsync((CostCenterNr)entity.AccountNrFrom, cancellationToken);
            var toCostCenter = await getCostCenterAsync((CostCenterNr)entity.AccountNrTo, cancellationToken);

            if (fromCostCenter == null || toCostCenter == null) return null;

            return new Domain.Models.Actions.Action(
                Nr: entity.Nr,
                TID: (Domain.Models.Logistics.Tid)entity.Tid,
                PartNr: (Domain.Models.PartNr)entity.PartId,
                Type: (ActionType)entity.ActionTypeNr,
                From: fromCostCenter,
                To: toCostCenter,
                StartDate: entity.DateStart ?? default,
                EndDate: entity.DateEnd,
                State: (ActionState)entity.State,
                Value: entity.Value,
                Debit: entity.Debit,
                UserName: entity.UserName,
                Comment: entity.Text,
                CommissionNr: entity.CommissionNr,
                OrderInfo: entity.AddressNr.HasValue ? new OrderInfo(entity.Price, entity.AddressNr.Value) : null
            );
        };
    }

    SaveNewActionsDelegateAsync SaveNewActionsAsync()
    {
        return ExecuteSaveNewActionsAsync;
    }

    /// <summary>
    /// The tid starts from the first action's TID, and each save's result feeds the next save.
    /// Example: a new action with no TID is saved with Nr 57 and gets Tid 57. A following order
    /// action keeps its own stored TID, and the call returns 57. An empty list returns 0.
    /// </summary>
    private async Task<Domain.Models.Logistics.Tid> ExecuteSaveNewActionsAsync(
        IEnumerable<Domain.Models.Actions.Action> actions,
        CancellationToken cancellationToken)
    {
        var tid = actions.FirstOrDefault()?.TID;
        foreach (var a in actions)
        {
            tid = await SaveSingleActionAsync(a, tid, cancellationToken);
        }
        return tid ?? 0;
    }

    /// <summary>
    /// A tid of 0 means the chain has none yet. The row is saved once so its Nr is set, then saved
    /// again with Tid equal to that Nr, and the Nr becomes the chain's tid.
    /// </summary>
    private async Task<Domain.Models.Logistics.Tid> SaveSingleActionAsync(
        Domain.Models.Actions.Action a,
        Domain.Models.Logistics.Tid? tid,
        CancellationToken cancellationToken)
    {
        var action = await FindOrCreateActionEntityAsync(a, cancellationToken);
        var finalTid = tid ?? 0;
        
        await ApplyActionMappingAsync(action, a, finalTid, cancellationToken);
        await _dbContext.SaveChangesAsync(cancellationToken);
        
        if (finalTid == 0)
        {
            action.Tid = action.Nr;
            await _dbContext.SaveChangesAsync(cancellationToken);
            return action.Nr;
		}
        return finalTid;
    }

    /// <summary>
    /// A new domain action has no Nr, so when no row matches, a new entity is added to the context
    /// and saved by the caller.
    /// </summary>
    private async Task<Action> FindOrCreateActionEntityAsync(Domain.Models.Actions.Action a, CancellationToken cancellationToken)
    {
        var action = await _dbContext.Actions
            .FirstOrDefaultAsync(x => x.Nr == a.Nr, cancellationToken);
            
        if (action is null)
        {
            action = new Action();
            _dbContext.Actions.Add(action);
        }
        
        return action;
    }

    private async Task ApplyActionMappingAsync(Action action, Domain.Models.Actions.Action a, Domain.Models.Logistics.Tid tid, CancellationToken cancellationToken)
    {
        // New actions take the chain's tid, while existing ones such as the updated order action
        // keep their stored TID.
        action.Tid = a.Nr is null ? tid : a.TID;
        action.CommissionNr = a.CommissionNr;
        action.AddressNr = a.OrderInfo?.AddressNr;
        action.PartId = (int)a.PartNr;
        action.DateStart = a.StartDate;
        action.DateEnd = a.EndDate;
        action.State = (short)a.State;
        action.AccountNrFrom = (int)a.From.Nr;

        action.AccountNrTo = (int)a.To.Nr;

        action.Value = a.Value;
        action.ActionTypeNr = (int)a.Type;
        action.Text = a.Comment;
        // A null debit is stored as 0.
        action.Debit = a.Debit ?? 0;
        action.UserName = a.UserName;

        await ApplyActionPriceAsync(action, a, cancellationToken);
    }

    /// <summary>
    /// For receipts, external services, scrap, issues, returns and stock-to-stock transfers or
    /// reductions, the price comes from the order info, or 0 without it. Any other action gets the
    /// price of the site part at the From cost center's site, or the default when no row matches.
    /// </summary>
    private async Task ApplyActionPriceAsync(Action action, Domain.Models.Actions.Action a, CancellationToken cancellationToken)
    {
        // The `or` belongs to the type pattern, so this reads as (Transfer or ReduceInventory) and
        // From is stock and To is stock.
        var isSingleUnitTransfer = a.Type is ActionType.Transfer
                or ActionType.ReduceInventory
            && a.From.Type == CostCenterTypes.Stock
            && a.To.Type == CostCenterTypes.Stock;

        if (a.Type == ActionType.Receive ||
           a.Type == ActionType.ExternalService ||
           a.Type == ActionType.Scrap ||
           a.Type == ActionType.Issue ||
           a.Type == ActionType.Return ||
           isSingleUnitTransfer)
        {
            action.Price = a.OrderInfo?.Price ?? 0;
        }
        else
        {
            action.Price = await _dbContext.SiteParts
                .Where(x => x.SiteNr == a.From.SiteNr && x.PartId == (int)a.PartNr)
                .Select(x => x.Price)
                .FirstOrDefaultAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Copies Stock, Available, Psused and Price onto the tracked rows and saves once at the end.
    /// On the first missing row it returns SitePartNotFound without saving, so earlier copies stay
    /// only in the change tracker. Null means success.
    /// </summary>
    SaveSitePartsDelegateAsync SaveSitePartsAsync()
    {
        return async (siteParts, cancellationToken) =>
                {
                    foreach (var sp in siteParts)
                    {
                        var dbSp = await _dbContext.SiteParts.FirstOrDefaultAsync(x => x.SiteNr == sp.SiteNr && x.PartId == sp.PartId, cancellationToken);
                        if (dbSp is null)
                        {
                            return SitePartNotFound.Instance;
                        }
                        dbSp.Stock = sp.Stock;
                        dbSp.Available = sp.Available;
                        dbSp.Psused = sp.Psused;
                        dbSp.Price = sp.Price;
                    }
                    
                    await _dbContext.SaveChangesAsync(cancellationToken);
                    return null;
                };
    }
}
