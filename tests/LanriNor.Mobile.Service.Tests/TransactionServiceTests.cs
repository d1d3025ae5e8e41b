/*
 * Tests TransactionService booking rules in two ways: by calling the function from DoTransaction
 * on a TransactBundle directly, and by running TransactFlowAsync. TransactFlowAsync receives one
 * lambda for each lookup and save step, so each test decides what the flow reads and records what
 * it writes. The fixtures share three cost centers on site 1 and Part100 with stock 5 and
 * available 5.
 */
using LanriNor.Mobile.Service.Domain.Models;
using LanriNor.Mobile.Service.Domain.Models.Actions;
using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using LanriNor.Mobile.Service.Domain.Models.Logistics;
using LanriNor.Mobile.Service.Infrastructure.Services;
using Xunit;
using Action = LanriNor.Mobile.Service.Domain.Models.Actions.Action;
using SitePart = LanriNor.Mobile.Service.Domain.Models.SiteParts.SitePart;

namespace LanriNor.Mobile.Service.Tests;

/// <summary>
/// The booking rules of TransactionService, driven through its own flow functions, since the
/// WTDataDbContext model does not build yet (entities without configuration).
/// </summary>
public class TransactionServiceTests
{
    /// <summary>
    /// The second argument is the site number; all three fixtures sit on site 1, so moves among
    /// them stay within one site.
    /// </summary>
    private static readonly CostCenter Stock = new(new CostCenterNr(10), 1, "Stock", CostCenterTypes.Stock);
    private static readonly CostCenter Machine = new(new CostCenterNr(20), 1, "Machine", CostCenterTypes.Availability);
    private static readonly CostCenter Scrap = new(new CostCenterNr(30), 1, "Scrap", CostCenterTypes.Outflow);
    /// <summary>
    /// Part100 is on site 1 with part number 100 and starts with stock 5 and available 5. The
    /// record's `with` copies in the asserts build the expected states from it.
    /// </summary>
    private static readonly SitePart Part100 = new(1, 100, Stock: 5, Available: 5, null, 2.5f);

    /// <summary>
    /// Each action starts in state None with no id, so any later state comes from the transaction
    /// itself.
    /// </summary>
    private static Action NewAction(ActionType type, CostCenter from, CostCenter to, int value) =>
        new(null, 0, 100, type, from, to, DateTime.Now, null, ActionState.None, value, null, "tester", null, null, null);

    [Fact]
    public void Issue_lowers_availability_and_is_done_at_once()
    {
        // Issuing 2 from Stock to Machine: available goes 5 - 2 = 3, stock stays 5, and the action
        // ends in Done with no later step.
        var result = TransactionService.DoTransaction()(new TransactBundle(NewAction(ActionType.Issue, Stock, Machine, 2), new InternalTransactSitePart(Part100)));

        Assert.True(result.IsOk());
        Assert.Equal(ActionState.Done, result.Ok.Action.State);
        Assert.Equal(Part100 with { Available = 3 }, ((InternalTransactSitePart)result.Ok.SitePart).Value);
    }

    [Fact]
    public void Reducing_more_than_the_stock_is_refused()
    {
        // Reducing by 6 from stock 5 must yield the StockIsTooLow singleton as the error, checked
        // by reference.
        var result = TransactionService.DoTransaction()(new TransactBundle(NewAction(ActionType.ReduceInventory, Stock, Scrap, 6), new InternalTransactSitePart(Part100)));

        Assert.Same(StockIsTooLow.Instance, result.Error);
    }

    [Fact]
    public async Task Unknown_site_part_is_refused_before_anything_is_saved()
    {
        var saved = false;
        // Part 999 is never found, because the site-part lookup below returns null for any id.
        var flow = TransactionService.TransactFlowAsync(new UnValidatedAction(0, 999, ActionType.Issue, Stock.Nr, Machine.Nr, 1, "tester", null, null, null));

        // The arguments are, in order: cost-center lookup, two string providers, a lambda that
        // throws if the flow calls it, site-part lookup, action lookup, the booking function, the
        // action save (returning a Tid), and the site-part save.
        var result = await flow(
            (nr, _) => Task.FromResult(nr.Equals(Stock.Nr) ? Stock : Machine),
            () => "", () => "",
            (_, _, _, _) => throw new InvalidOperationException(),
            (_, _) => Task.FromResult<SitePart?>(null),
            (_, _, _) => Task.FromResult<Action?>(null),
            TransactionService.DoTransaction(),
            (_, _) => { saved = true; return Task.FromResult<Tid>(1); },
            (_, _) => { saved = true; return Task.FromResult<TransactError>(null!); },
            CancellationToken.None);

        Assert.Same(SitePartNotFound.Instance, result.Error);
        // Both save lambdas set this flag, so false proves the flow stopped at the missing part
        // before writing.
        Assert.False(saved);
    }

    [Fact]
    public async Task Transfer_keeps_the_stock_of_one_site_and_moves_it_between_two()
    {
        // stock2 is on the same site as Stock, and otherSite is on site 2, giving one move within
        // a site and one between sites.
        var stock2 = new CostCenter(new CostCenterNr(11), 1, "Stock 2", CostCenterTypes.Stock);
        var otherSite = new CostCenter(new CostCenterNr(12), 2, "Site 2", CostCenterTypes.Stock);

        // The site parts as the save leaves them, written in turn as the service writes its rows.
        async Task<Dictionary<int, SitePart>> TransferAsync(CostCenter to)
        {
            // Rows are keyed by SiteNr, so a later write for the same site replaces the earlier
            // one, as the saved state would.
            var rows = new Dictionary<int, SitePart>();
            var result = await TransactionService.TransactFlowAsync(new UnValidatedAction(0, 100, ActionType.Transfer, Stock.Nr, to.Nr, 3, "tester", null, null, null))(
                (nr, _) => Task.FromResult(nr.Equals(Stock.Nr) ? Stock : to),
                () => "", () => "",
                (_, _, _, _) => throw new InvalidOperationException(),
                (id, _) => Task.FromResult<SitePart?>(Part100 with { SiteNr = id.Item1 }),
                (_, _, _) => Task.FromResult<Action?>(null),
                TransactionService.DoTransaction(),
                (_, _) => Task.FromResult<Tid>(1),
                (parts, _) => { foreach (var sp in parts) rows[sp.SiteNr] = sp; return Task.FromResult<TransactError>(null!); },
                CancellationToken.None);
            Assert.True(result.IsOk());
            return rows;
        }

        // Moving 3 within site 1 must leave the site-1 row equal to Part100, with stock 5 and
        // available 5.
        Assert.Equal(Part100, (await TransferAsync(stock2))[1]);
        var moved = await TransferAsync(otherSite);
        // Between sites, 3 leaves site 1 (5 - 3 = 2) and arrives on site 2 (5 + 3 = 8), for both
        // stock and available.
        Assert.Equal(Part100 with { Stock = 2, Available = 2 }, moved[1]);
        Assert.Equal(Part100 with { SiteNr = 2, Stock = 8, Available = 8 }, moved[2]);
    }
}
