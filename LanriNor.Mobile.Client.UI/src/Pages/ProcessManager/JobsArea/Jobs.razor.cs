/*
 * Blazor page at /jobs that lists jobs in a grid, opens a details panel for one job and opens a
 * modal for creating jobs. The panel is driven by two shared fields: _selectedJob picks the job
 * and _jobDetailsVisible shows it. A job can come from a grid row handler, from the first selected
 * row, or from a fresh fetch after a reload. Closing the panel or modal with changes clears the
 * API caches and reloads the grid.
 */
using System.Text.Json;

using ErrorOr;


using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Process;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Components;
using LanriNor.Mobile.Client.UI.Models.Locations;
using LanriNor.Mobile.Client.UI.Pages.LocationArea;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.ProcessManager.JobsArea;

[Route("/jobs")]
public partial class Jobs : WtComponentBase
{
    [Inject] private PagePathService PagePathService { get; set; } = default!;
    [Inject] private IProcessApi ProcessApi { get; set; } = default!;

    private JobsDataGrid? _dataGrid;
    private const string GridParentId = "jobsGridParent";
    private IList<JobsViewModel>? _selectedRows;
    private Job? _selectedJob;
    private bool _jobDetailsVisible;
    private RevisionData? _selectedRevision;
    private bool _isCreateJobModalVisible = false;
    private string _locationTreeRefreshKey = Guid.NewGuid().ToString();

    private LocationViewModel? _selectedLocation;
    private LocationViewModel? SelectedLocation
    {
        get => _selectedLocation;
        set
        {
            // The jobs cache is cleared on every assignment, even when the same location is set
            // again.
            ProcessApi.InvalidateJobsCache();
            _selectedLocation = value;
        }
    }

    private int? SelectedRevisionId => _selectedRevision?.Id;

    /// <summary>
    /// An empty selected-row list counts as no selection, the same as null.
    /// </summary>
    private bool IsJobNotSelected => _selectedJob == null && (_selectedRows is null || !_selectedRows.Any());

    private string? _generalSearchValue;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // If the site cannot be loaded, the page path data is never set.
            if (!await LoadCurrentSiteFromLocalStorageAsync())
            {
                return;
            }

            PagePathService.SetPathData("Process Manager / Jobs /", "0fa6dd21091b6743b09cc4f2f38e939d794a174d");
        }
    }

    private void ShowDetailsGridHandler(Job job)
    {
        _selectedJob = job;
        _jobDetailsVisible = true;
    }

    private void ShowJobDetailsClickHandler()
    {
        // The first selected row is used only when no job is already selected. With no rows
        // selected, the panel stays hidden.
        _selectedJob ??= _selectedRows?.FirstOrDefault()?.Entity;

        if (_selectedJob is not null)
        {
            _jobDetailsVisible = true;
            StateHasChanged();
        }
    }

    private void OnJobDetailsClosedHandler(bool hasChanges)
    {
        _jobDetailsVisible = false;
        // Clearing the job lets the next details click fall back to the selected rows again.
        _selectedJob = null;

        if (hasChanges)
        {
            RefreshList();
        }

        StateHasChanged();
    }

    private async Task OnJobDetailsReloadHandlerAsync(Job job)
    {
        // The panel is hidden and the grid reloaded first; the panel reopens only once the fresh
        // job arrives.
        _jobDetailsVisible = false;
        RefreshList();
        StateHasChanged();

        // The filter matches a single Id, so only the first result is used.
        var request = new ODataRequest
        {
            Expand = "StatusNavigation,NcfolderNrNavigation,NcfolderNrNavigation($expand=NcmachineNrNavigation),ToolListNrNavigation($expand=MachineNrNavigation),Mlocation($expand=JobMaster)",
            Filter = $"Id eq {job.Id}"
        };
        var jobsRequest = new JobsRequest();

        var result = await ProcessApi.GetJobsAsync(jobsRequest, request, CancellationToken);
        result.SwitchFirst(
            response =>
            {
                _selectedJob = response.Value.FirstOrDefault();
                
                if (_selectedJob is not null)
                {
                    _jobDetailsVisible = true;
                }
            },
            error =>
            {
                // On error the failure is only logged; the panel stays hidden and _selectedJob
                // keeps its old value.
                LogError($"{nameof(ProcessApi)}.{nameof(ProcessApi.GetJobsAsync)}: {error.Description}");
            });
    }

    private void RefreshList()
    {
        ProcessApi.InvalidateJobsCache();
        ProcessApi.InvalidateLocationsCache();
        // Before the grid reference is bound, only the caches are cleared.
        _dataGrid?.Reload();
    }

    private void ShowCreateNewJob()
    {
        _isCreateJobModalVisible = true;
    }

    private void OnCreateJobModalClosedHandler(bool hasChamges)
    {
        _isCreateJobModalVisible = false;

        // The grid is refreshed only when the modal reports changes.
        if (hasChamges)
        {
            RefreshList();
        }

    }
}
