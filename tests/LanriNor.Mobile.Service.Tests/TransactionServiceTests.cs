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
    private static readonly CostCenter Stock = new(new CostCenterNr(10), 1, "Stock", CostCenterTypes.Stock);
    private static readonly CostCenter Machine = new(new CostCenterNr(20), 1, "Machine", CostCenterTypes.Availability);
    private static readonly CostCenter Scrap = new(new CostCenterNr(30), 1, "Scrap", CostCenterTypes.Outflow);
    private static readonly SitePart Part100 = new(1, 100, Stock: 5, Available: 5, null, 2.5f);

    private static Action NewAction(ActionType type, CostCenter from, CostCenter to, int value) =>
        new(null, 0, 100, type, from, to, DateTime.Now, null, ActionState.None, value, null, "tester", null, null, null);

    [Fact]
    public void Issue_lowers_availability_and_is_done_at_once()
    {
        var result = TransactionService.DoTransaction()(new TransactBundle(NewAction(ActionType.Issue, Stock, Machine, 2), new InternalTransactSitePart(Part100)));

        Assert.True(result.IsOk());
        Assert.Equal(ActionState.Done, result.Ok.Action.State);
        Assert.Equal(Part100 with { Available = 3 }, ((InternalTransactSitePart)result.Ok.SitePart).Value);
    }

    [Fact]
    public void Reducing_more_than_the_stock_is_refused()
    {
        var result = TransactionService.DoTransaction()(new TransactBundle(NewAction(ActionType.ReduceInventory, Stock, Scrap, 6), new InternalTransactSitePart(Part100)));

        Assert.Same(StockIsTooLow.Instance, result.Error);
    }

    [Fact]
    public async Task Unknown_site_part_is_refused_before_anything_is_saved()
    {
        var saved = false;
        var flow = TransactionService.TransactFlowAsync(new UnValidatedAction(0, 999, ActionType.Issue, Stock.Nr, Machine.Nr, 1, "tester", null, null, null));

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
        Assert.False(saved);
    }
}
