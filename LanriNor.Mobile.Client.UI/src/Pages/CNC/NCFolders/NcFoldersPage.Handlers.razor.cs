/*
 * Handlers and state for a page that lists NC folders and the files of the selected folder.
 * Selecting a folder sets _currentEntry, loads its image and machine, then
 * SetMatchingObjectFilesAsync fetches the folder's object files through an OData filter on the
 * folder number and maps them to FileEntry rows. Changes to classification, revision state and
 * remark all go through UpdateFolderAsync, which invalidates the CNC cache on success. Filter
 * inputs are kept in pending fields and only copied to the _committed* fields when
 * SearchGeneralFieldsAsync runs. Interface import and export act on exactly one selected file row.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Cnc;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Components.Modals;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.NCFolders;
using LanriNor.Mobile.Shared.Domain.Dtos.Cnc;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

public partial class NcFoldersPage
{
    [Inject] private ICncApi CncApi { get; set; } = null!;
    [Inject] private IWtCoreApi WtCoreApi { get; set; } = null!;
    [Inject] private PagePathService PagePathService { get; set; } = null!;

    /// <summary>
    /// Compared against an extension already lower-cased in ToFileEntry, so ".PNG" counts as an
    /// image; anything neither listed nor ".pdf" is shown as text.
    /// </summary>
    private static readonly string[] ImageExtensions = [".png", ".jpg", ".jpeg", ".bmp", ".gif"];

    /// <summary>
    /// Stays null until the grid is attached, which is why every call on it uses the
    /// null-conditional operator.
    /// </summary>
    private NcFoldersFoldersGridView? _foldersGrid;
    /// <summary>
    /// While its Nr is zero or less, SetMatchingObjectFilesAsync treats the page as having no
    /// folder and shows no files.
    /// </summary>
    private Ncfolder _currentEntry = new();
    private string _currentMachineName = string.Empty;
    private string _currentImage = string.Empty;
    private string _currentURL = string.Empty;
    private string _currentMachineCommandToolTip = string.Empty;
    private bool _isBriefView;
    private bool _showRevisionChangeReasonPanel;
    private string _revisionChangeReason = string.Empty;
    /// <summary>
    /// Revision state picked in the dropdown; it is sent as a short RCState only after the reason
    /// panel is confirmed.
    /// </summary>
    private int _nextRevisionId;
    /// <summary>
    /// Null shows every file; otherwise only files whose latest RC state text equals this number,
    /// e.g. filter 2 keeps files with RCState "2".
    /// </summary>
    private int? _fileRevisionFilter;
    private bool _showPhotoCaptureModal;
    private bool _showImageUploadModal;
    private bool _showAddOrEditUrlModal;
    private bool _showViewPanel;
    private int _viewerFileNr;
    private bool _allowScriptButton;
    private bool _isSpecialFunctionButtonVisible;
    private bool _isInterfaceImportVisible;
    private bool _isInterfaceExportVisible;
    /// <summary>
    /// Both interface buttons start disabled and are enabled only while exactly one file row is
    /// selected.
    /// </summary>
    private bool _isInterfaceImportDisabled = true;
    private bool _isInterfaceExportDisabled = true;
    private string[] _allowedFileExtensions = [];
    private List<FileEntry> _currentFilesList = [];
    private List<NcFoldersFileEntryViewModel> _selectedRows = [];
    private Dictionary<string, string> _classificationDictionary = [];
    private Dictionary<string, string> _machineTypes = [];
    private string _searchGeneralFieldsValue = string.Empty;
    private string _searchDropdownValue = "Filename";
    private string _searchPlaceholder = string.Empty;
    private string _selectedSearchFieldValue = string.Empty;
    private string _machineDropdownValue = string.Empty;
    private string _classificationDropdownValue = string.Empty;
    private string _revisionDropdownValue = string.Empty;
    /// <summary>
    /// Values the filters actually use; they change only when SearchGeneralFieldsAsync copies the
    /// pending inputs over.
    /// </summary>
    private string _committedSearchGeneral = string.Empty;
    private string _committedMachineFilter = string.Empty;
    private string _committedClassificationFilter = string.Empty;
    private string _committedRevisionFilter = string.Empty;
    private string _committedSearchField = "Filename";
    private string _committedSearchFieldValue = string.Empty;

    /// <summary>
    /// Granted when ApplicationSecurity.OneOf accepts the user for either WtAdmin or
    /// AllowEditTools.
    /// </summary>
    private bool HasCNCWriteRight => ApplicationSecurity.OneOf(WtRight.WtAdmin, WtRight.AllowEditTools);
    private bool HasNoCNCWriteRight => !HasCNCWriteRight;

    protected override async Task OnInitializedAsync()
    {
        // The revision dictionary is emptied before revision states load. Classifications are
        // keyed by Nr as text, the form HandleClassificationChange parses back, and only the first
        // error's description is logged.
        _revisionDataDictionary = [];
        (await CncApi.GetNCClassificationsAsync(cancellationToken: CancellationToken)).Switch(
            r => _classificationDictionary = r.Value?.ToDictionary(x => x.Nr.ToString(), x => x.Descript) ?? [],
            errors => LogError("An error occured while loading classifications: " + errors[0].Description));
        (await WtCoreApi.GetRCStatesAsync(null, CancellationToken)).Then(FetchRevisions).Else(LogFetchRevisionErrors);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs only on the first render, when JS interop such as local storage is available; the
        // path is set only if loading the site succeeds.
        if (firstRender && await LoadCurrentSiteFromLocalStorageAsync())
        {
            PagePathService.SetPathData("CNC / NC folders /", string.Empty);
        }
    }

    private async Task SetMatchingObjectFilesAsync()
    {
        // No folder selected: the list is cleared and the method returns before calling the API,
        // so _allowedFileExtensions keeps its last value and no re-render is requested here.
        if (_currentEntry.Nr <= 0)
        {
            _currentFilesList = [];
            return;
        }

        // Expands each file's navigation with its tool list and revision rows, which ToFileEntry
        // reads. On an error the previous file list stays in place; files without a navigation are
        // skipped before the revision filter is applied.
        var request = new ODataRequest
        {
            Filter = $"NcfolderNr eq {_currentEntry.Nr}",
            Expand = "NcobjectsFilesNrNavigation($expand=ToolListNrNavigation,RcncobjectsFiles)"
        };
        (await CncApi.GetNCFolderObjectFilesAsync(request, CancellationToken)).Switch(
            r => _currentFilesList = (r.Value ?? []).Select(x => x.NcobjectsFilesNrNavigation).Where(f => f is not null)
                .Select(ToFileEntry)
                .Where(f => _fileRevisionFilter is null || f.RCState == _fileRevisionFilter.ToString())
                .ToList(),
            errors => LogError("An error occured while loading NC files: " + errors[0].Description));
        // Extensions are taken as written, with the dot and without lower-casing, then made
        // distinct: a.nc, b.NC, c.nc give [".nc", ".NC"].
        _allowedFileExtensions = [.. _currentFilesList.Select(x => Path.GetExtension(x.FileName)).Distinct()];
        StateHasChanged();
    }

    private static FileEntry ToFileEntry(NcobjectsFile file)
    {
        var extension = Path.GetExtension(file.FileName).ToLowerInvariant();
        // NcFolderSubNr falls back to 0; RCState comes from the revision row with the latest
        // ChangeDate and is empty when there are none. The viewer type follows the lower-cased
        // extension: ".pdf" gives Pdf, a listed image extension Image, and e.g. ".nc" Text.
        return new FileEntry
        {
            Nr = file.Nr,
            NcFolderSubNr = file.NcfolderAsObject ?? 0,
            FileName = file.FileName,
            ToolListsName = file.ToolListNrNavigation?.Ident ?? string.Empty,
            Version = file.Revision.ToString(),
            RCState = file.RcncobjectsFiles.OrderBy(x => x.ChangeDate).LastOrDefault()?.ChangeToState?.ToString() ?? string.Empty,
            DateModified = file.DateModified,
            UserIdModified = file.UserIdmodified ?? string.Empty,
            Comment = file.Comment ?? string.Empty,
            ContentViewerType = extension == ".pdf" ? ContentViewerType.Pdf
                : ImageExtensions.Contains(extension) ? ContentViewerType.Image : ContentViewerType.Text
        };
    }

    private async Task RefreshAsync()
    {
        // The cache is invalidated first so that the grid reload and file fetch that follow do not
        // read the old cached data.
        CncApi.InvalidateCncCache();
        _foldersGrid?.Reload();
        await SetMatchingObjectFilesAsync();
    }

    private async Task OnFolderSelectedAsync(NcFoldersFolderViewModel folder)
    {
        // Without an Entity a bare folder with only Nr and Name is used, so the machine, revision
        // history and remark start empty.
        _currentEntry = folder.Entity ?? new Ncfolder { Nr = folder.Nr, Name = folder.Name };
        _currentMachineName = _currentEntry.NcmachineNrNavigation?.Name ?? string.Empty;
        // The revision dropdown starts at the folder's latest state by ChangeDate, or 0 when it
        // has no history.
        _nextRevisionId = _currentEntry.Rcncfolders.OrderBy(x => x.ChangeDate).LastOrDefault()?.ChangeToState ?? 0;
        _showRevisionChangeReasonPanel = false;
        _selectedRows = [];
        // The selection was just cleared, so both interface buttons are disabled until a row is
        // picked.
        _isInterfaceImportDisabled = _isInterfaceExportDisabled = true;
        // A successful result is wrapped as a PNG data URL; any error leaves no image.
        _currentImage = (await CncApi.GetNCFolderImageAsync(_currentEntry.Nr, null, null, CancellationToken))
            .Match(image => $"data:image/png;base64,{image}", _ => string.Empty);
        (await CncApi.GetNCMachineAsync(_currentEntry.NcmachineNr, null, CancellationToken)).Switch(
            machine =>
            {
                // The special function button shows only for a machine with a non-blank
                // CommandExe; if loading the machine fails it is hidden and the tooltip keeps its
                // previous text.
                _isSpecialFunctionButtonVisible = !string.IsNullOrWhiteSpace(machine.CommandExe);
                _currentMachineCommandToolTip = machine.CommandToolTip ?? string.Empty;
            },
            _ => _isSpecialFunctionButtonVisible = false);
        // The interface buttons become visible once any folder is selected, but stay disabled as
        // set above.
        _isInterfaceImportVisible = _isInterfaceExportVisible = true;
        await SetMatchingObjectFilesAsync();
    }

    private Task OnMachineTypesUpdatedAsync(Dictionary<string, string> machineTypes)
    {
        // Merges into the existing map: keys present in the update are overwritten and others
        // kept, so no machine type is ever removed here.
        foreach (var (key, value) in machineTypes)
        {
            _machineTypes[key] = value;
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// On success the CNC cache is invalidated; on failure the first error is logged and the errors
    /// are passed on unchanged.
    /// </summary>
    private Task UpdateFolderAsync(NcFolderUpdateRequest request) =>
        CncApi.UpdateNCFolderAsync(_currentEntry.Nr, request, CancellationToken)
            .ThenDo(_ => CncApi.InvalidateCncCache())
            .Else(errors =>
            {
                LogError($"An error occurred while updating NC folder: {errors[0].Description}");
                return errors;
            });

    private async Task HandleClassificationChange(string value)
    {
        // int.Parse throws on non-numeric text, so the value must be a number string such as a
        // classification Nr key. The local entry is changed before the update, so it keeps the new
        // value even if the server call fails.
        _currentEntry.NcfolderStatusNr = int.Parse(value);
        await UpdateFolderAsync(new NcFolderUpdateRequest(NcfolderStatusNr: _currentEntry.NcfolderStatusNr));
    }

    /// <summary>
    /// Nothing is saved yet: this only records the choice, clears the old reason and opens the
    /// reason panel, and RevisonChangeReasonChangedHandlerAsync performs the update.
    /// </summary>
    private void HandleRevisionChange(string value)
    {
        _nextRevisionId = int.Parse(value);
        _revisionChangeReason = string.Empty;
        _showRevisionChangeReasonPanel = true;
    }

    private async Task RevisonChangeReasonChangedHandlerAsync(bool cancel)
    {
        _showRevisionChangeReasonPanel = false;
        // Cancelling just closes the panel; _nextRevisionId keeps the chosen value. After a
        // confirmed update the folder grid reloads to show the new state.
        if (!cancel)
        {
            await UpdateFolderAsync(new NcFolderUpdateRequest(RCState: (short)_nextRevisionId, RCChangeReason: _revisionChangeReason));
            _foldersGrid?.Reload();
        }
    }

    private Task SaveRemHandlerAsync() => UpdateFolderAsync(new NcFolderUpdateRequest(Rem: _currentEntry.Rem));

    private async Task OnClickFilterByRevisionHandlerAsync(int key)
    {
        // Toggle: clicking the active key clears the filter, so with filter 2 a click on 2 gives
        // null and a click on 3 gives 3.
        _fileRevisionFilter = _fileRevisionFilter == key ? null : key;
        foreach (var (id, revision) in _revisionDataDictionary)
        {
            // Only the active revision gets its colour; when the filter is null every background
            // is cleared.
            revision.CurrentBackground = id == _fileRevisionFilter ? revision.BackgroundColor : string.Empty;
        }
        await SetMatchingObjectFilesAsync();
    }

    private Task HandleStartScriptAsync()
    {
        // Only logs a warning; no request is sent.
        LogWarning("No machine script can be started from here.");
        return Task.CompletedTask;
    }

    /// <summary>
    /// Success is ignored and only the first error is logged; JS is handed to the API call.
    /// </summary>
    private async Task RunSpecialFunctionAsync() =>
        (await CncApi.RunSpecialFunctionAsync(_currentEntry.Nr, JS, CancellationToken))
            .SwitchFirst(_ => { }, error => LogError($"An error occurred while running the special function: {error.Description}"));

    private Task RunCNCImportInterfaceAsync() => RunInterfaceAsync(CncApi.RunCNCImportInterfaceAsync);

    private Task RunCNCExportInterfaceAsync() => RunInterfaceAsync(CncApi.RunCNCExportInterfaceAsync);

    private async Task RunInterfaceAsync(Func<int, int, CancellationToken, Task<ErrorOr<Success>>> run)
    {
        // First() throws when no row is selected; the buttons that lead here are enabled only with
        // exactly one selected row.
        var fileNr = _selectedRows.First().Nr;
        // Uses the first port returned; when there is none a NotFound error is produced and run is
        // never called, and an error from loading the ports passes straight through.
        var result = await CncApi.GetNCPortsAsync(_currentEntry.Nr, fileNr, null, CancellationToken)
            .ThenAsync(ports => ports.Value?.FirstOrDefault() is { } port
                ? run(fileNr, port.Nr, CancellationToken)
                : Task.FromResult<ErrorOr<Success>>(Error.NotFound(description: "The machine has no NC port.")));
        // Logs "Done" on success, otherwise the first error's description.
        result.SwitchFirst(_ => LogInfo("Done"), error => LogError(error.Description));
    }

    private async Task OnEntryDeleteAsync(int nr) => await Delete(nr);

    private void OpenViewPanel(int nr)
    {
        _viewerFileNr = nr;
        _showViewPanel = true;
    }

    private void OpenNcFolder(int nr) => NavigationManager.NavigateTo($"ncfolders/{nr}");

    private async Task OnDownloadAsync(NcFoldersFileEntryViewModel entry)
    {
        var result = await CncApi.GetNCFileContentAsync(entry.Nr, true, CancellationToken);
        // On error the first error is logged and nothing is downloaded.
        if (result.IsError)
        {
            LogError($"An error occurred while downloading NC File: {result.FirstError.Description}");
            return;
        }
        // The stream reference is disposed when the method ends, after the JS download function
        // has read the stream.
        using var streamRef = new DotNetStreamReference(result.Value);
        await JS.InvokeVoidAsync("downloadFileFromStream", entry.FileName, streamRef);
    }

    private async Task OnSaveCommentAsync(NcFoldersFileEntryViewModel entry) =>
        await Update(entry.Nr, new NcFileUpdateRequest { Name = entry.FileName, Comment = entry.Comment });

    private async Task OnUploadFileChangedAsync(InputFileChangeEventArgs e)
    {
        using var content = new MemoryStream();
        // The read is capped at 64 * 1024 * 1024 = 67,108,864 bytes, so a larger file makes the
        // read fail; the whole file is buffered in memory before upload.
        await e.File.OpenReadStream(64 * 1024 * 1024, CancellationToken).CopyToAsync(content, CancellationToken);
        // Both upload modals close before the upload runs; the file travels as a PhotoData with
        // its name and bytes, and the list is fetched again afterwards.
        _showImageUploadModal = _showPhotoCaptureModal = false;
        await UploadNCFile(new PhotoData { FileName = e.File.Name, ImageData = content.ToArray() });
        await SetMatchingObjectFilesAsync();
    }

    private async Task OnUrlModalClosedAsync(TextModalCloseEventArgs e)
    {
        _showAddOrEditUrlModal = false;
        // Any close other than OK discards the entered text and uploads nothing.
        if (e.CloseReason != TextModalCloseReason.OK)
        {
            return;
        }
        // The text is stored before OnUploadAsync(0) runs, and the file list is fetched again even
        // when the upload failed.
        _currentURL = e.Text;
        (await OnUploadAsync(0)).SwitchFirst(_ => { }, error => LogError($"An error occurred while uploading the URL: {error.Description}"));
        await SetMatchingObjectFilesAsync();
    }

    private Task OnFileListSelectedRowsChangedAsync(IList<NcFoldersFileEntryViewModel> rows)
    {
        _selectedRows = [.. rows];
        // Enabled only for exactly one row; none or two or more selected rows disable both
        // buttons.
        _isInterfaceImportDisabled = _isInterfaceExportDisabled = _selectedRows.Count != 1;
        return Task.CompletedTask;
    }

    /// <summary>
    /// The value argument is not used; the search reads the current pending fields instead.
    /// </summary>
    private Task OnTextInputChangeAsync(string value) => SearchGeneralFieldsAsync();

    private Task SearchGeneralFieldsAsync()
    {
        // Copies all pending inputs at once, turning nulls into empty strings; the search field
        // name is copied without that fallback.
        _committedSearchGeneral = _searchGeneralFieldsValue ?? string.Empty;
        _committedSearchField = _searchDropdownValue;
        _committedSearchFieldValue = _selectedSearchFieldValue ?? string.Empty;
        _committedMachineFilter = _machineDropdownValue ?? string.Empty;
        _committedClassificationFilter = _classificationDropdownValue ?? string.Empty;
        _committedRevisionFilter = _revisionDropdownValue ?? string.Empty;
        return Task.CompletedTask;
    }

    /// <summary>
    /// These four handlers only record the pending choice; nothing is filtered until
    /// SearchGeneralFieldsAsync commits it.
    /// </summary>
    private void HandleSearchDropdownChange(string value) => _searchDropdownValue = value;

    private void HandleMachineDropdownChange(string value) => _machineDropdownValue = value;

    private void HandleClassificationDropdownChange(string value) => _classificationDropdownValue = value;

    private void HandleRevisionDropdownChange(string value) => _revisionDropdownValue = value;

    private Task ClearDropdownFiltersAsync()
    {
        // Clears only the three dropdowns and commits at once, so the general search text and the
        // chosen search field stay in effect.
        _machineDropdownValue = _classificationDropdownValue = _revisionDropdownValue = string.Empty;
        return SearchGeneralFieldsAsync();
    }
}
