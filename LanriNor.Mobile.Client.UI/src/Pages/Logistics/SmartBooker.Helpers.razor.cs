/*
 * Helpers for the SmartBooker page: injected services, a cost center check, re-running the current
 * search, and file download through JS interop.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using LanriNor.Mobile.Client.Domain.Models.CostCenter;
using LanriNor.Mobile.Client.UI.Features;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public partial class SmartBooker
{
    [Inject] private ImageProcessingService ImageProcessingService { get; set; } = null!;
    [Inject] private ReportingApi ReportingApi { get; set; } = null!;

    private IJSObjectReference JsModule => _openInNewTabModule;

    /// <summary>
    /// True only when one loaded cost center matches number, site and account type together, with
    /// the enum compared as its int value.
    /// </summary>
    private bool ValidateCostCenter(int siteNr, int costCenterNr, CostCenterTypeEnum type) =>
        _costCenters.Any(x => x.Nr == costCenterNr && x.SiteNr == siteNr && x.AccountTypeNr == (int)type);

    private Task SearchEntryAsync() => OnSearchTextValueChanged(_searchTextValue);

    /// <summary>
    /// Returns Success whenever the JS call completes; a failing call throws instead of yielding an
    /// error.
    /// </summary>
    private async Task<ErrorOr<Success>> Download(string fileName, byte[] content)
    {
        using var streamRef = new DotNetStreamReference(new MemoryStream(content));
        await JS.InvokeVoidAsync("downloadFileFromStream", fileName, streamRef);
        return Result.Success;
    }
}
