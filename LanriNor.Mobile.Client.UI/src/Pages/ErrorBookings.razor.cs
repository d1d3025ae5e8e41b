/*
 * Page component for the error bookings route that, after its first render only, loads the current
 * site from local storage and then sets the page path. RefreshList clears the action type, cost
 * center and parts caches before reloading the grid, so the reload cannot reuse lookups that were
 * cached earlier.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Pages.Logistics;

namespace LanriNor.Mobile.Client.UI.Pages;

[Route("/errorbookings")]
public partial class ErrorBookings : WtComponentBase
{
    ErrorBookingsDataGrid _dataGrid;
    const string GridParentId = "errorbookingsGridParent";
    [Inject] PagePathService PagePathService { get; set; } = default!;
    [Inject] ILogisticsApi LogisticsApi { get; set; } = default!;
    [Inject] IToolsApi ToolsApi { get; set; } = default!;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Stops here when no site is loaded, which leaves the page path unset.
            if (!await LoadCurrentSiteFromLocalStorageAsync()) return;

            PagePathService.SetPathData("Logistics / Error Bookings /",
                 "3988dfff3ac9f731235666c96bc8f7db974285ba");
        }
    }

    void RefreshList()
    {
        LogisticsApi.InvalidateActionTypeCache();
        LogisticsApi.InvalidateCostCenterCache();
        ToolsApi.InvalidatePartsCache();
        // The null-conditional call skips the reload while the grid reference is unassigned, but
        // the three caches are still cleared.
        _dataGrid?.Reload();
    }
}
