/*
 * Event handlers for the booking page. They cover the configuration modal, booking the current
 * list of parts and tools between two cost centers, and editing the selected rows. They also save
 * drafts, refresh caches, export a transaction report, and clean up when the page is disposed.
 * Opening a stored draft runs in steps: ShowEntryAsync collects assembly and component numbers
 * into _assemblyNrs and _componentNrs, GetComponentsAsync and GetAssembliesAsync fill _partsList
 * and _toolsList from them, and those lists are turned into rows of _smartBookerList. Server calls
 * return ErrorOr results, and their failures are logged rather than thrown.
 */
using System.Timers;

using ErrorOr;

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using MudBlazor;

using LanriNor.Mobile.Client.Application.Dtos.Logistics;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Client.Application.Pocos.SmartBooker;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Domain.Models.CostCenter;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public partial class SmartBooker : WtComponentBase, IAsyncDisposable
{
    #region  Modal Methods

    /// <summary>
    /// Returns the cached cost centers whose account type matches the given enum value and that
    /// belong to the site chosen for configuration, sorted by caption. _selectedSiteForConfigure
    /// must be set before this is called.
    /// </summary>
    private IEnumerable<Account> GetCostCenters(CostCenterTypeEnum type)
    {
        return _costCenters
             .Where(x => x.AccountTypeNr == (int)type && x.SiteNr == _selectedSiteForConfigure.Nr)
            .OrderBy(x => x.Caption);
    }
    
    private void HandleConfigurationModalClose()
    {
        _configurationModalVisible = false;
        _configurationDialog?.CloseAsync();
    }

    /// <summary>
    /// Saves the shared system configuration and then the user configuration, one after the other.
    /// A failed save is only logged, so the second save still runs and the modal still closes. The
    /// timer is restarted after both saves finish.
    /// </summary>
    private async Task HandleConfigurationModalOkAsync()
    {
        var request = new CreateUpdateConfigRequest(_config);
        await ConfigApi.SaveSystemConfigAsync("smartbooker-general-config", request, CancellationToken)
            .Else(errors =>
            {
                LogError($"Failed to save configuration: {errors[0].Description}");
                return errors;
            });       
        //save user-config
        request = new CreateUpdateConfigRequest(_userConfig);
        await ConfigApi.SaveUserConfigAsync(SysConsts.SmartBookerUserConfigKey, request, CancellationToken)
            .Else(errors =>
            {
                LogError($"Failed to save user configuration: {errors[0].Description}");
                return errors;
            });
        _configurationModalVisible = false;
        _configurationDialog?.CloseAsync();
        RestartTimer();
    }

    private async Task HandleBooking()
    {
        // Both selected cost center values are held as strings and must parse as integers, for
        // example "12" becomes 12; int.Parse throws otherwise.
        var from = int.Parse(_costCenterFrom);
        var to = int.Parse(_costCenterTo);
        // The action type is the one of the allowed movement from → to, as in GenerateActionDescription.
        var actionTypeNr = _costCenters.First(cc => cc.Nr == to).RoleActionAccountAccountNrToNavigations
            .First(ra => ra.AccountNrFrom == from).ActionTypeNr;
        // Sends one request per list entry in a single call, all sharing the same accounts, action
        // type, user and reason. The list and selection are cleared only on success, so a failed
        // booking keeps the entries.
        await LogisticsApi.DoTransactionsAsync(_smartBookerList.Select(entry => new UnValidatedActionRequest
            {
                PartId = entry.Nr,
                ActionTypeNr = actionTypeNr,
                AccountNrFrom = from,
                AccountNrTo = to,
                Value = entry.BookingCount,
                UserName = AppContext.CurrentUser!.UserName,
                Text = _selectedReason
            }).ToList(), CancellationToken)
            .ThenDo(_ =>
            {
                _smartBookerList.Clear();
                _selectedRows = [];
                LogInfo(Localize[Translations.SmartBooker_BookingDone_Text]);
            })
            .Else(errors =>
            {
                LogError(errors[0].Description);
                return errors;
            });
    }
    
    
    /// <summary>
    /// Each selected row gains one; there is no upper limit.
    /// </summary>
    private void HandleIncreaseAmount()
    {
        if (_selectedRows == null) return;
        
        foreach (var row in _selectedRows)
        {
            row.BookingCount += 1;
        }
    }

    private void HandleDecreaseAmount()
    {
        if (_selectedRows == null) return;
        
        // Rows already at zero are skipped, so a count never goes negative; counts 0 and 3 become
        // 0 and 2.
        foreach (var row in _selectedRows.Where(r => r.BookingCount > 0))
        {
            row.BookingCount -= 1;
        }
    }
    private void HandleDeleteSelected()
    {
        if (_selectedRows == null) return;
        
        // Create a list to store indices in reverse order
        var indicesToRemove = new List<int>();
        
        // Find matching indices for each selected row
        foreach (var selectedRow in _selectedRows)
        {
            // Rows are matched by reference, so only the selected list entries are removed.
            for (int i = 0; i < _smartBookerList.Count; i++)
            {
                if (ReferenceEquals(_smartBookerList[i], selectedRow))
                {
                    indicesToRemove.Add(i);
                }
            }
        }
        
        // Sort indices in descending order to remove from the end
        indicesToRemove = indicesToRemove.Distinct().OrderByDescending(i => i).ToList();
        
        // Removing from the highest index down keeps the lower indices valid. With indices 1 and
        // 3, index 3 is removed first; removing 1 first would shift that row to index 2. Distinct
        // guards against the same row being selected twice.
        foreach (var index in indicesToRemove)
        {
            _smartBookerList.RemoveAt(index);
        }
    }
    
    private void HandleDeleteList()
    {
        // Clears the booking list without saving it anywhere.
        _smartBookerList.Clear();
    }

    private async Task HandleSaveListAsync()
    {
        // Stores the whole current list under the drafts key, replacing whatever was saved there
        // before.
        var request = new CreateUpdateConfigRequest(_smartBookerList);
        var result = await ConfigApi.SaveSystemConfigAsync("smartbooker-drafts", request, CancellationToken);
        if (result.IsError)
        {
            LogError($"{nameof(ConfigApi)}.{nameof(ConfigApi.SaveSystemConfigAsync)}: {result.FirstError.Description}");
        }
    }

    /// <summary>
    /// The cost center, parts and site caches are invalidated before a forced reload (second
    /// argument true), so the reloaded page fetches them again.
    /// </summary>
    private void Refresh()
    {
        LogisticsApi.InvalidateCostCenterCache();
        ToolsApi.InvalidatePartsCache();
        WtCoreApi.InvalidateSitesCache();
        NavigationManager.NavigateTo("smartbooker", true);
    }

    /// <summary>
    /// Collects the Nr of each selected row, converts each to long and requests an Excel
    /// transaction report for the current site. On success the returned bytes are downloaded as
    /// Transactions.xlsx; errors are passed on without logging.
    /// </summary>
    public async Task ReportSelectedAsync(string report)
    {
        var siteNr = AppContext.CurrentSite.Nr;
        var ids = new List<int>();
        
        foreach (var id in _selectedRows.Select(x => x.Nr))
        {
            ids.Add(id);
        }
        
        await ReportApi.GenerateTransactionXlsFile(new GenerateTransactionRequest()
            {
                SiteNr = siteNr,
                Ids = [.. ids.Select(x => Convert.ToInt64(x))]
        }, CancellationToken).ThenAsync(async bytes => await Download("Transactions.xlsx", bytes))
            .Else(errors =>
        {
            return errors;
        });
    }

    /// <summary>
    /// Disposes the JavaScript module if it was loaded, then runs the synchronous disposal path.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        // Dispose of the JavaScript module
        if (_openInNewTabModule is not null)
        {
            await _openInNewTabModule.DisposeAsync();
        }
        Dispose(true);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {         
            // The handler is detached before the timer is disposed, so the timer no longer
            // references LogoutUserCheck.
            _logoutTimer.Elapsed -= LogoutUserCheck;
            _logoutTimer.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Reads the stored tool requests and lists one row per draft with its number of stored
    /// requests. If loading fails or returns no entries, the drafts table keeps its previous
    /// contents, and the modal opens either way.
    /// </summary>
    private async Task ShowDrafts()
    {
        var toolRequests = new ToolRequestList();
        var response = await ConfigApi.GetSystemConfigAsync<List<ToolRequestEntry>>(ToolRequestsKey);
        if (!response.IsError)
            toolRequests.Entries = response.Value;

        if (toolRequests.Entries.Count > 0)
        {
            _draftsTable.Clear();
            foreach (var toolRequestEntry in toolRequests.Entries)
            {
                // The table is cleared first, so opening the modal again does not duplicate
                // drafts.
                _draftsTable.Add(new SmartBookerDraftsEntry()
                {
                    Id = toolRequestEntry.Id,
                    TargetLocation = toolRequestEntry.TargetLocation,
                    Notes = toolRequestEntry.Notes,
                    NrOfEntries = toolRequestEntry.StoredRequests.Count
                });
            }
        }

        _showDraftsModal = true;
    }

    private void HandleDraftsModalClose()
    {
        _showDraftsModal = false;
        _draftDialog?.CloseAsync();
    }

    /// <summary>
    /// Re-reads the stored tool requests and collects the assembly and component numbers of the
    /// chosen draft. It fetches those tools and parts, then rebuilds the booking list from them,
    /// taking each amount from the draft.
    /// </summary>
    private async Task ShowEntryAsync(SmartBookerDraftsEntry entry)
    {
        var toolRequests = new ToolRequestList();
        var response = await ConfigApi.GetSystemConfigAsync<List<ToolRequestEntry>>(ToolRequestsKey);
        if (!response.IsError)
            toolRequests.Entries = response.Value;

        // Matching entries add their numbers to _assemblyNrs and _componentNrs, which are reset
        // here so numbers from drafts opened earlier are not loaded again.
        _assemblyNrs.Clear();
        _componentNrs.Clear();
        // The tool and part lists are cleared as well. The Get methods return early when they have
        // no numbers, so a draft without assemblies or without components would otherwise reuse
        // results from an earlier draft.
        _toolsList.Clear();
        _partsList.Clear();
        foreach (var toolRequestEntry in toolRequests.Entries)
        {
            if (toolRequestEntry.Id == entry.Id)
            {
                foreach (var item in toolRequestEntry.StoredRequests)
                {
                    if (item.Type == ToolRequestEntryTypes.Assembly)
                    {
                        _assemblyNrs.Add(item.Nr);
                    }
                    if (item.Type == ToolRequestEntryTypes.Component)
                    {
                        _componentNrs.Add(item.Nr);
                    }
                }
            }
        }

        await GetComponentsAsync();
        await GetAssembliesAsync();

        // The booking list is replaced only when something was loaded; if nothing was fetched, the
        // current list stays.
        if (_toolsList.Count > 0 || _partsList.Count > 0)
            _smartBookerList.Clear();

        if (_toolsList.Count > 0)
        {
            foreach (var tool in _toolsList)
            {
                // Tools carry only number, description and picture, so the other columns stay
                // empty or zero. BookingCount takes the amount of the matching assembly request,
                // and First throws if none matches.
                _smartBookerList.Add(new SmartBookerEntry()
                {
                    Nr = tool.Nr,
                    ArticleNr = "",
                    EDVNr = "",
                    BookingCount = toolRequests.Entries.Where(c => c.Id == entry.Id).SelectMany(c => c.StoredRequests)
                        .Where(request => request.Nr == tool.Nr && request.Type == ToolRequestEntryTypes.Assembly).Select(request => request.Amount).First(),
                    Available = 0,
                    Stored = 0,
                    Min = 0,
                    BookingType = "",
                    Assemblies = "",
                    ToolLists = "",
                    Name = tool.Descript,
                    StorageLocation = "",
                    Image = tool.Gsign,
                });
            }
        }

        if (_partsList.Count > 0)
        {
            foreach (var part in _partsList)
            {
                // Stock figures and storage place come from the part's first site part entry, so
                // SiteParts must not be empty. The booking type is the wear part caption.
                _smartBookerList.Add(new SmartBookerEntry()
                {
                    Nr = part.Nr,
                    ArticleNr = part.Mid,
                    EDVNr = part.Uid,
                    BookingCount = toolRequests.Entries.Where(d => d.Id == entry.Id).SelectMany(d => d.StoredRequests)
                        .Where(request => request.Nr == part.Nr && request.Type == ToolRequestEntryTypes.Component).Select(request => request.Amount).First(),
                    Available = part.SiteParts.First().Available,
                    Stored = part.SiteParts.First().Stock,
                    Min = part.SiteParts.First().OrderMin,
                    BookingType = part.WearPartNavigation.Caption,
                    Assemblies = "",
                    ToolLists = "",
                    Name = part.Descript,
                    StorageLocation = part.SiteParts.First().Place,
                    Image = part.Adapt
                });
            }
        }
    
        // The drafts modal closes only after the list has been rebuilt.
        _showDraftsModal = false;
        _draftDialog?.CloseAsync();
    }

    /// <summary>
    /// Builds the filter "nr in (…)" from the component numbers, for example [4, 7] gives "nr in
    /// (4,7)". It expands site parts and the wear part navigation that ShowEntryAsync reads, and
    /// all of this runs inside LoadingState.DoExecuteAsync.
    /// </summary>
    private async Task GetComponentsAsync()
    {
        if (_componentNrs.Count == 0)
            return;

        await LoadingState.DoExecuteAsync(async () =>
        {
            var ids = _componentNrs;
            var filter = $"nr in ({string.Join(",", ids)})";
            var odataRequest = new ODataRequest();

            if (filter.Length > 0)
            {
                odataRequest.Filter = filter;
                odataRequest.Count = true;
            }

            odataRequest.Expand = "siteParts, wearPartNavigation";
            
            var partsResult = await ToolsApi.GetPartsAsync(odataRequest, CancellationToken);

            await partsResult.SwitchFirstAsync(async (result) =>
            {
                _partsList = result.Value.ToList();

                // Pictures are fetched one part at a time and stored in Adapt as a base64 PNG data
                // URL. A failed picture load is ignored and leaves Adapt unchanged.
                foreach (var part in _partsList.ToList())
                {
                    var picResult = await ToolsApi.GetPartPicAsync(part.Id, null, CancellationToken);
                    picResult.SwitchFirst(
                        picResult => { part.Adapt = $"data:image/png;base64,{picResult}"; },
                        error => { });                 
                }
            },
                error =>
                {
                    // On failure _partsList is not replaced, so it keeps its earlier contents.
                    LogError($"{nameof(ToolsApi)}.{nameof(ToolsApi.GetPartsAsync)}: {error.Description}");
                    return Task.CompletedTask;
                });

            return Result.Success;
        });
    }
    
    /// <summary>
    /// Works like GetComponentsAsync but for tools, without expansions; pictures are fetched by Nr
    /// and stored in Gsign.
    /// </summary>
    private async Task GetAssembliesAsync()
    {
        if (_assemblyNrs.Count == 0)
            return;

        await LoadingState.DoExecuteAsync(async () =>
        {
            var ids = _assemblyNrs;
            var filter = $"nr in ({string.Join(",", ids)})";
            var odataRequest = new ODataRequest();

            if (filter.Length > 0)
            {
                odataRequest.Filter = filter;
                odataRequest.Count = true;
            }
            
            var toolsResult = await ToolsApi.GetToolsAsync(odataRequest, CancellationToken);

            await toolsResult.SwitchFirstAsync(async (result) =>
            {
                _toolsList = result.Value.ToList();

                foreach (var tool in _toolsList.ToList())
                {
                    var picResult = await ToolsApi.GetToolPicAsync(tool.Nr, null, CancellationToken);
                    picResult.SwitchFirst(
                        picResult => { tool.Gsign = $"data:image/png;base64,{picResult}"; },
                        error => { });                 
                }
            },
                error =>
                {
                    // On failure _toolsList is not replaced and the error is logged.
                    LogError($"{nameof(ToolsApi)}.{nameof(ToolsApi.GetPartsAsync)}: {error.Description}");
                    return Task.CompletedTask;
                });

            return Result.Success;
        });
    }
    #endregion

}
