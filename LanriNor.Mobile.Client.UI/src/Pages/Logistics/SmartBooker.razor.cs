/*
 * Runs a stock booking page: after the first render it loads the current site, and its
 * initialization chain loads sites, cost centers, configurations and reasons in turn, stopping at
 * the first error. The user picks a "from" cost center, then a "to" cost center and a reason, and
 * the page builds an action description from the matching role-action-account link. The "to" list
 * depends on _costCenterFrom, and the description depends on both numbers, so selections must
 * happen in that order. A one-second timer counts a configured timeout down to a logout. The
 * Selected... properties map chosen accounts onto the selected site's CostCenterConfig.
 */
#pragma warning disable RCS1046, RCS1234

using System.Linq;
using System.Timers;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Pocos.Reporting;
using LanriNor.Mobile.Client.Application.Pocos.SmartBooker;
using LanriNor.Mobile.Client.Domain.Models.CostCenter;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Blazored.FluentValidation;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

[Route("/smartbooker")]
public partial class SmartBooker : WtComponentBase, IAsyncDisposable
{
    [Inject] private PagePathService PagePathService { get; set; } = null!;
    [Inject] private NavigationManager NavManager { get; set; } = null!;
    [Inject] private ILogisticsApi LogisticsApi { get; set; } = null!;
    [Inject] private IConfigApi ConfigApi { get; set; } = null!;
    [Inject] private IToolsApi ToolsApi { get; set; } = null!;
    [Inject] private IWtCoreApi WtCoreApi { get; set; } = null!;
    [Inject] private IReportApi ReportApi { get; set; } = null!;

    /// <summary>
    /// Set only inside InitializePageAsync; until that chain reaches its last step this reference
    /// is still null.
    /// </summary>
    private IJSObjectReference _openInNewTabModule = null!;
    private IList<SmartBookerEntry> _selectedRows = [];
    private bool _selectModalVisible = false;
    private bool _selectReasonModalVisible = false;
    private bool _step1Visible = false;
    private bool _step2Visible = false;
    private string? _costCenterSearchValue;
    private int _selectedCostCenter = 0;
    /// <summary>
    /// Holds 1 while the "from" list is being chosen and 2 while the "to" list is being chosen;
    /// HandleSelectCostCenter sets it and SetSelectedCostCenter reads it.
    /// </summary>
    private int _currentSelectedTypeSiteNr = 0;
    private bool _configurationModalVisible = false;
    private Site? _selectedSiteForConfigure = null;
    /// <summary>
    /// Seconds left before logout. LogoutUserCheck takes one off per tick, and RestartTimer and
    /// initialization set it back to _config.Timeout.
    /// </summary>
    private int _remainingTimerDurationInSec = 0;
    private const string ToolRequestsKey = "tool-requests-list";
    const string _mainGridParentId = "smartbooker-main-grid-parent";
    const string _draftsGridParentId = "smartbooker-drafts-grid-parent";
    private bool _showDraftsModal = false;

    private MudDialog? _selectDialog;
    private MudDialog? _reasonDialog;
    private MudDialog? _configurationDialog;
    private MudDialog? _draftDialog;


    private async Task HandleSearchKeyDownAsync(KeyboardEventArgs e)
    {
        if (e.Key == "Enter")
        {
            await SearchEntryAsync();
        }
    }

    private async Task HandleReasonKeyDownAsync(KeyboardEventArgs e)
    {
        if (e.Key == "Enter")
        {
            await HandleAddReasonAsync();
        }
    }

    /// <summary>
    /// Does nothing until some search text has been entered, and filters in whichever mode the
    /// dialog was last opened in.
    /// </summary>
    private void HandleCostCenterSearchKeyDownAsync(KeyboardEventArgs e)
    {
        if (e.Key == "Enter" && _costCenterSearchValue != null)
        {
            HandleSelectCostCenter(_currentSelectedTypeSiteNr, _costCenterSearchValue);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // If the current site cannot be loaded, the method returns early, so the path data is
            // not set and no extra render is requested.
            var success = await LoadCurrentSiteFromLocalStorageAsync();
            if (!success)
            {
                return;
            }
            PagePathService.SetPathData("Logistics / Smart Booker /", "9cfdd4da51c7708b9fc2cad302d9a12f5f340e94");
            StateHasChanged();
        }
    }

    private async Task<ErrorOr<Success>> InitializePageAsync()
    {
       return await LoadingState.DoExecuteAsync(
           async () =>
           {
               // Each ThenAsync step runs only when every step before it succeeded. The order
               // matters: IsConfigValid needs _sites and _costCenters, the defaults below need
               // _userConfig, and the reason check needs _reasonsList.
               return await CheckIfCurrentSiteExistsAsync()
                   .ThenAsync(async _ => await LoadSitesAsync())
                   .ThenAsync(async _ => await LoadCostCentersAsync())
                   .ThenAsync(async _ => await GetConfigurationsAsync())
                   .ThenAsync(async _ => await GetReasonsAsync())
                   .ThenAsync(async _ => {

                       // The assembly version goes into the query string, so the module URL
                       // changes whenever the assembly version changes.
                       _openInNewTabModule = await JS.InvokeAsync<IJSObjectReference>("import",
                       $"./_content/LanriNor.Mobile.Client.UI/js/js_functions.min.js?v={typeof(SmartBooker).Assembly.GetName().Version}");
                       // IsConfigValid also adds a default CostCenterConfig for each site that has
                       // none, so it must run before SelectedSiteForConfigure is set further down.
                       _step1Visible = _isCostCenterConfigurationValid = IsConfigValid();
                       // Builds the "from" list for the current site without opening the dialog,
                       // so the default lookup below has something to search.
                       HandleSelectCostCenter(1, "", false);
                       _config.NoSound = true;
                       _soundFiles.Add("Success");
                       _soundFiles.Add("Error");
                       // Every caption that starts with the default is assigned in turn, so the
                       // last match in _costCentersFiltered order wins.
                       foreach (var cc in _costCentersFiltered.Where(cc => cc.Caption.StartsWith(_userConfig.DefaultFromCostCenter)))
                       {
                           _costCenterFrom = cc.Nr.ToString();
                           _costCenterToDisabled = false;
                       }
                       // The "to" list can only be built once a "from" number exists, because its
                       // filter compares links against _costCenterFrom.
                       if (!string.IsNullOrWhiteSpace(_costCenterFrom))
                       {
                           HandleSelectCostCenter(2, "", false);
                           foreach (var ccTo in _costCentersTo.Where(ccTo => ccTo.Caption.StartsWith(_userConfig.DefaultToCostCenter)))
                           {
                               _costCenterTo = ccTo.Nr.ToString();
                               _reasonDisabled = false;
                           }
                       }
                       // The user's default reason is used only when it is still in the saved
                       // reason list.
                       if (_reasonsList.Contains(_userConfig.DefaultReason))
                       {
                           _selectedReason = _userConfig.DefaultReason;
                           _reasonDisabled = false;
                       }
                       GenerateActionDescription();

                       // A failure here is only logged. The chain still returns success, and the
                       // report list stays empty.
                       var reportsQuery = await ReportApi.GetTemplatesAsync(ReportsCategory.GetCategoryName(ReportsCategoryTypes.Stock), CancellationToken);
                       if (reportsQuery.IsError)
                       {
                           LogError("Failed to query report templates");
                       }
                       else
                       {
                           foreach (var file in reportsQuery.Value)
                           {
                               // Keeps only the file name without its extension. For example,
                               // "Reports\Logistic\Stock.mrt" becomes "\Stock.mrt", then "Stock".
                               // The IPC server under Mono separates the folders with '/'.
                               var result = file.Replace('/', '\\');
                               result = result.Substring(result.LastIndexOf(@"\"));
                               result = result.Replace("\\", "");
                               result = result.Replace(".mrt", "");
                               _systemReportsList.Add(result);
                           }
                       }

                       //Logout and timer logic
                       if (_isCostCenterConfigurationValid)
                       {
                           // The countdown starts only when every site configuration is valid.
                           // Otherwise no automatic logout is scheduled.
                           _logoutTimer!.Elapsed += LogoutUserCheck;
                           _logoutTimer!.Interval = 1000; //1s
                           // With a Timeout of 300, for example, the 1 s ticks reach zero after
                           // about 300 seconds of no RestartTimer call.
                           _remainingTimerDurationInSec = _config.Timeout;
                           _logoutTimer!.Enabled = true;
                       }
                       _currentSiteName = AppContext.CurrentSite.Name;
                       // Going through the property setter also selects the matching
                       // CostCenterConfig for the configuration dialog.
                       SelectedSiteForConfigure = _sites.FirstOrDefault(x => x.Nr == AppContext.CurrentSite.Nr);
                       await InvokeAsync(() => StateHasChanged());

                       return Result.Success;
                   });
           })
           .Else(
           errors =>
           {
               // The errors are logged and then passed on unchanged, so the caller still sees the
               // failure.
               LogError(Localize[Translations.Messages_PageFatalInitError]);
               return errors;
           }
       );
    }
    /// <summary>
    /// Runs on the timer's thread, so both the logout and the re-render go through InvokeAsync to
    /// reach the component's dispatcher. The count goes down on every tick, and a logout is
    /// requested on each tick at or below zero.
    /// </summary>
    private void LogoutUserCheck(Object? source, ElapsedEventArgs e)
    {
        _remainingTimerDurationInSec--;
        if (_remainingTimerDurationInSec <= 0)
        {
            InvokeAsync(() => OnLogoutHandlerAsync());
        } 
        InvokeAsync(() => StateHasChanged());
    }

    /// <summary>
    /// Rebuilds SiteCostCenterConfig with one entry per site in _sites order. Existing entries are
    /// kept, missing sites get a new config with only SiteNr set, and entries for sites not in
    /// _sites are dropped. With sites 1 and 2 and a stored config only for site 1, the result is
    /// [config 1, new config for 2]. With no sites, All returns true.
    /// </summary>
    private bool IsConfigValid()
    {
        _config.SiteCostCenterConfig = _sites
            .Select(site =>
            {
                var config = _config.SiteCostCenterConfig.Find(x => x.SiteNr == site.Nr);
                if (config == null)
                {
                    config = new CostCenterConfig();
                    config.SiteNr = site.Nr;
                }
                return config;
            })
            .ToList();
        // The collection expression copies _costCenters into a new List for each site being
        // validated.
        return _config.SiteCostCenterConfig.All(config => IsSiteCostCenterValid([.. _costCenters], config));
    }

    /// <summary>
    /// Checks each of the six cost center roles against its expected account type through
    /// ValidateCostCenter, stopping at the first failure. The IFH number is checked only when
    /// EnableIFH is set, and then it only has to match some account in costCenters on any site.
    /// </summary>
    public bool IsSiteCostCenterValid(List<Account> costCenters, CostCenterConfig data)
    {
        return ValidateCostCenter(data.SiteNr, data.CostCenterSpent, CostCenterTypeEnum.Outflow)
            && ValidateCostCenter(data.SiteNr, data.CostCenterScrap, CostCenterTypeEnum.Outflow)
            && ValidateCostCenter(data.SiteNr, data.CostCenterToolStore, CostCenterTypeEnum.Stock)
            && ValidateCostCenter(data.SiteNr, data.CostCenterRackStore, CostCenterTypeEnum.Stock)
            && ValidateCostCenter(data.SiteNr, data.CostCenterInspection, CostCenterTypeEnum.Availability)
            && ValidateCostCenter(data.SiteNr, data.CostCenterNotBookable, CostCenterTypeEnum.Orders)
            && (!data.EnableIFH || costCenters.Exists(account => account.Nr == data.CostCenterIFH));
    }

    private async Task<ErrorOr<Success>> LoadCostCentersAsync()
    {
        // Both navigation collections are expanded because HandleSelectCostCenter and
        // GenerateActionDescription read the from and to links of each account.
        var request = new ODataRequest
        {
            Expand = "roleActionAccountAccountNrFromNavigations, roleActionAccountAccountNrToNavigations"
        };

        return await LogisticsApi.GetCostCentersAsync(request, CancellationToken)
            .Then(response =>
            {
                // OrderBy builds a deferred query, so the sort runs again each time _costCenters
                // is enumerated. Accounts come out grouped by type, then by caption.
                _costCenters = response.Value
                        .OrderBy(item => item.AccountTypeNr)
                        .ThenBy(item => item.Caption);

                return Result.Success;
            })
            .Else(
                errors =>
                    {
                        // Only the first error's description is logged, but all errors are
                        // returned.
                        LogError($"Failed to load Cost Centers: {errors[0].Description}");
                        return errors;
                    }
            );
    }

    private async Task<ErrorOr<Success>> LoadSitesAsync()
    {
        return await WtCoreApi.GetSitesAsync(null, CancellationToken)
            .Then(response =>
            {
                _sites = response.Value
                        .OrderBy(item => item.Name);

                return Result.Success;
            })
            .Else(
                errors =>
                    {
                        LogError($"Failed to load Sites: {errors[0].Description}");
                        return errors;
                    }
            );
    }

   
    /// <summary>
    /// Only resets the countdown; the timer's Enabled state and handler are left as they are.
    /// </summary>
    private void RestartTimer()
    {
        _remainingTimerDurationInSec = _config.Timeout;
    }

    /// <summary>
    /// ThenDo assigns only on success, and the method returns success either way. A failed load
    /// therefore leaves _config or _userConfig as they were and does not stop initialization.
    /// </summary>
    private async Task<ErrorOr<Success>> GetConfigurationsAsync()
    {

        await ConfigApi.GetSystemConfigAsync<GeneralConfiguration>("smartbooker-general-config", CancellationToken)
               .ThenDo(response => _config = response);
        await ConfigApi.GetUserConfigAsync<SmartbookerUserConfig>(SysConsts.SmartBookerUserConfigKey, CancellationToken)
              .ThenDo(response => _userConfig = response);
        return Result.Success;
    }
    private async Task<ErrorOr<Success>> GetReasonsAsync()
    {
        // As with the configurations, a failed load keeps the previous _reasonsList and still
        // reports success.
        await ConfigApi.GetSystemConfigAsync<List<string>>("smartbooker-reasons", CancellationToken)
            .Then(queryResult =>
            {
                _reasonsList = queryResult;
                return Result.Success;
            });

        return Result.Success;
    }

    /// <summary>
    /// Mode 1 builds the "from" list and mode 2 the "to" list, using only accounts of the current
    /// site whose caption contains searchText; the match is case-sensitive, and an empty searchText
    /// matches all. showModal is false when only the lists are needed and the dialog should not
    /// open.
    /// </summary>
    private void HandleSelectCostCenter(int siteNr = 0, string searchText = "", bool showModal = true)
    {
        _currentSelectedTypeSiteNr = siteNr;
        // The table and the list of this mode are cleared first, so the call rebuilds them from
        // _costCenters. The other list keeps what an earlier call built.
        _costCenterTable.Clear();
        if (siteNr == 1)
            _costCentersFiltered.Clear();
        if (siteNr == 2)
            _costCentersTo.Clear();
        foreach (var cc in _costCenters)
        {
            if (cc.SiteNr == AppContext.CurrentSite.Nr )
            {
                if (searchText.Length <= 0 || cc.Caption.Contains(searchText))
                {

                    // The type key is created for every account that passes the site and text
                    // filter, even if no link passes below, so the table can hold empty lists.
                    if (!_costCenterTable.ContainsKey((CostCenterTypeEnum)cc.AccountTypeNr))
                    {
                        _costCenterTable[(CostCenterTypeEnum)cc.AccountTypeNr] = [];
                    }

                    if (_currentSelectedTypeSiteNr == 1)
                    {
                        
                        // A "from" account needs a from-link with UserRoleId 4 that starts at this
                        // account, with the account number not 8. Its type must also be 1, 2 or 4.
                        // Either way, the first such link ends the loop.
                        foreach (var roleActionAccount in cc.RoleActionAccountAccountNrFromNavigations)
                        {
                            if (roleActionAccount.UserRoleId == 4 && roleActionAccount.AccountNrFrom == cc.Nr && roleActionAccount.AccountNrFrom != 8)
                            {

                                if (!(cc.AccountTypeNr == 1 || cc.AccountTypeNr == 2 || cc.AccountTypeNr == 4))
                                {
                                    break;
                                }
                                _costCenterTable[(CostCenterTypeEnum)cc.AccountTypeNr].Add(cc);
                                _costCentersFiltered.Add(cc);
                                break;
                            }
                        }
                    }
                    if (_currentSelectedTypeSiteNr == 2)
                    {
                        foreach (var roleActionAccount in cc.RoleActionAccountAccountNrToNavigations)
                        {
                            // A "to" account needs a to-link with UserRoleId 4 from the current
                            // _costCenterFrom to this account. The Contains check keeps an account
                            // from being added twice when several links match.
                            if (!_costCentersTo.Contains(cc) && roleActionAccount.UserRoleId == 4 && roleActionAccount.AccountNrFrom.ToString() == _costCenterFrom && cc.Nr == roleActionAccount.AccountNrTo)
                            {
                                _costCenterTable[(CostCenterTypeEnum)cc.AccountTypeNr].Add(cc);
                                _costCentersTo.Add(cc);
                            }
                        }
                    }
                 
                }
            }
        }
        // Opening the dialog is left to the markup, which reads _selectModalVisible.
        if (showModal)
            _selectModalVisible = true;
    }

    /// <summary>
    /// Moving to the reason dialog also switches the wizard from step 1 to step 2.
    /// </summary>
    private void HandleSelectReason()
    {
        _selectReasonModalVisible = true;
        _step1Visible = false;
        _step2Visible = true;
        StateHasChanged();
    }

    //DeleteReason
    private async Task HandleDeleteReasonAsync(String reason)
    {
        // An empty reason is ignored, but the page still re-renders. The reason is removed from
        // the local list before saving, and the local list keeps the removal even when the save
        // returns an error.
        if (reason.Length > 0)
        {
            _reasonsList.Remove(reason);
            var result = await ConfigApi.SaveSystemConfigAsync("smartbooker-reasons", new CreateUpdateConfigRequest(_reasonsList), CancellationToken);
            if (result.IsError)
            {
                LogError($"{nameof(ConfigApi)}.{nameof(ConfigApi.SaveSystemConfigAsync)}: {result.FirstError.Description}");
            }
        }
        StateHasChanged();
    }

    private void HandleSelectReasonModalClose()
    {
        _selectReasonModalVisible = false;
        _reasonDialog?.CloseAsync();
    }

    private void SetSelectedReason(String reason = "")
    {
        _selectedReason = reason;
        GenerateActionDescription();
        _selectReasonModalVisible = false;
        _reasonDialog?.CloseAsync();
        StateHasChanged();
    }

    private async Task HandleAddReasonAsync()
    {
        // Empty text and reasons already in the list are skipped, so the saved list has no
        // duplicates.
        if (!string.IsNullOrEmpty(_reasonToAdd) && !_reasonsList.Contains(_reasonToAdd))
        {
            _reasonsList.Add(_reasonToAdd);
            var result = await ConfigApi.SaveSystemConfigAsync("smartbooker-reasons", new CreateUpdateConfigRequest(_reasonsList), CancellationToken);
            if (result.IsError)
            {
                LogError($"{nameof(ConfigApi)}.{nameof(ConfigApi.SaveSystemConfigAsync)}: {result.FirstError.Description}");
            }
        }
        StateHasChanged();
    }

    /// <summary>
    /// In mode 1, choosing a "from" number enables the "to" field and rebuilds the "to" list for
    /// that number. In mode 2, choosing a "to" number enables the reason field. Any other mode only
    /// closes the dialog.
    /// </summary>
    private void SetSelectedCostCenter(int Nr = 0)
    {
        _selectedCostCenter = Nr;
        switch (_currentSelectedTypeSiteNr)
        {
            case 1:
                _costCenterFrom = _selectedCostCenter.ToString();
                _costCenterToDisabled = false;
                HandleSelectCostCenter(2, "",false);
                break;
            case 2:
                _costCenterTo = _selectedCostCenter.ToString();
                _reasonDisabled = false;
                break;

            default:
                break;
        }
        _selectModalVisible = false;
        _selectDialog?.CloseAsync();
        StateHasChanged();
    }

    private void HandleCostCenterFromChanged(string ccFrom)
    {
        // A null value or "0" means no cost center is chosen, so the next field is disabled.
        _costCenterToDisabled = ccFrom == null || ccFrom == "0" ? true : false;
        _costCenterFrom = ccFrom;
        StateHasChanged();
    }
    private void HandleCostCenterToChanged(string ccTo)
    {
        _reasonDisabled = ccTo == null || ccTo == "0" ? true : false;
        _costCenterTo = ccTo;
        GenerateActionDescription();
        StateHasChanged();
    }

    /// <summary>
    /// Finds the current site's account whose number equals _costCenterTo, then looks through its
    /// to-links for the one from _costCenterFrom to _costCenterTo, and uses that link's caption. A
    /// reason is appended only when it is longer than one character: a caption "Issue" with reason
    /// "Repair" gives "Issue   reason: Repair". If nothing matches, _actionDescription keeps its
    /// previous value.
    /// </summary>
    private void GenerateActionDescription()
    {
        var reasonString = _selectedReason?.Length > 1 ?  $"   reason: {_selectedReason}" : "";


        foreach (var cc in _costCenters)
        {
            if (cc.SiteNr == AppContext.CurrentSite.Nr)
            {
                if (_costCenterTo == cc.Nr.ToString())
                {
                    foreach (var roleActionAccount in cc.RoleActionAccountAccountNrToNavigations)
                    {
                        if (roleActionAccount.AccountNrFrom.ToString() == _costCenterFrom)
                        {
                            if (roleActionAccount.AccountNrTo.ToString() == _costCenterTo)
                            {
                                _actionDescription= roleActionAccount.Caption+reasonString;
                            }

                        }
                    }
                    // Returns after the first account whose number matches, whether or not a link
                    // matched.
                    return;
                }
            }

        }
    }

    private void HandleSelectModalClose()
    {
        _selectModalVisible = false;
        _selectDialog?.CloseAsync();
    }

    private void HandleShowConfiguration()
    {
        _configurationModalVisible = true;
    }

    private void HandleCancelBooking()
    {
        // Reloading the current URI with forceLoad starts the page over and discards every
        // selection held in this component.
        NavManager.NavigateTo(NavManager.Uri, forceLoad: true);
    }

    private void HandleSelectConfigurationModalClose()
    {
        _configurationModalVisible = false;
        _configurationDialog?.CloseAsync();
    }

    /// <summary>
    /// Setting a site also selects its CostCenterConfig, and the Selected... properties below read
    /// and write that config. A null site, or a site with no config, leaves the selection null.
    /// </summary>
    private Site? SelectedSiteForConfigure
    {
        get => _selectedSiteForConfigure;
        set
        {
            _selectedSiteForConfigure = value;
            _selectedCostCenterConfig = _config.SiteCostCenterConfig.Find(x => value != null && x.SiteNr == value.Nr);
        }
    }
    /// <summary>
    /// These properties assume a config is selected, so they must only be used after
    /// SelectedSiteForConfigure has found one. Clearing a selection stores 0 as the number.
    /// </summary>
    private Account? SelectedCostCenterSpent
    {
        get => _costCenters.FirstOrDefault(x => x.Nr == _selectedCostCenterConfig!.CostCenterSpent);
        set
        {
            _selectedCostCenterConfig!.CostCenterSpent = value == null ? 0 : value.Nr;
        }
    }
    private Account? SelectedCostCenterScrap
    {
        get => _costCenters.FirstOrDefault(x => x.Nr == _selectedCostCenterConfig!.CostCenterScrap);
        set
        {
            _selectedCostCenterConfig!.CostCenterScrap = value == null ? 0 : value.Nr;
        }
    }
    private Account? SelectedCostCenterToolStore
    {
        get => _costCenters.FirstOrDefault(x => x.Nr == _selectedCostCenterConfig!.CostCenterToolStore);
        set
        {
            _selectedCostCenterConfig!.CostCenterToolStore = value == null ? 0 : value.Nr;
        }
    }
    private Account? SelectedCostCenterRackStore
    {
        get => _costCenters.FirstOrDefault(x => x.Nr == _selectedCostCenterConfig!.CostCenterRackStore);
        set
        {
            _selectedCostCenterConfig!.CostCenterRackStore = value == null ? 0 : value.Nr;
        }
    }
    /// <summary>
    /// IsSiteCostCenterValid checks this number against the Availability account type.
    /// </summary>
    private Account? SelectedCostCenterInspection
    {
        get => _costCenters.FirstOrDefault(x => x.Nr == _selectedCostCenterConfig!.CostCenterInspection);
        set
        {
            _selectedCostCenterConfig!.CostCenterInspection = value == null ? 0 : value.Nr;
        }

    }
    /// <summary>
    /// IsSiteCostCenterValid checks this number against the Orders account type.
    /// </summary>
    private Account? SelectedCostCenterNotBookable
    {
        get => _costCenters.FirstOrDefault(x => x.Nr == _selectedCostCenterConfig!.CostCenterNotBookable);
        set
        {
            _selectedCostCenterConfig!.CostCenterNotBookable = value == null ? 0 : value.Nr;
        }

    }

}
