/*
 * Abstract base for Blazor components that host a Radzen data grid. It follows the height of the
 * grid's parent element through a JavaScript module. It also stores the user's column order,
 * visibility and width through IConfigApi under SettingKey_GridColumnOrder. Derived classes build
 * columns in InitializeColumns, which runs at OnInitialized and on reset, and supply rows in
 * OnGridLoadDataAsync. InitializeGridLayoutAsync sets up the JavaScript side and must run before
 * any resize callbacks can arrive. Each column event updates GridSettings and saves it at once,
 * and DisposeAsync undoes the JavaScript setup.
 */
using AntDesign;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Pages;

namespace LanriNor.Mobile.Client.UI.Components;

/// <summary>
/// Base component for Radzen grid components.
/// </summary>
public abstract class RadzenGridBaseComponent<TComponent, TViewModel> : WtComponentBase, IAsyncDisposable
    where TComponent : WtComponentBase
    where TViewModel : class
{
    protected RadzenDataGrid<TViewModel> DataGrid = default!;
    protected IEnumerable<int> GridPageSizeOptions { get; set; } = [5, 10, 25, 50, 100];
    protected string SettingKey_GridColumnOrder = "";

    private DotNetObjectReference<RadzenGridBaseComponent<TComponent, TViewModel>> _thisPageRef = default!;
    private IJSObjectReference _moduleElemAccess = default!;
    /// <summary>
    /// A value of -1 means no repository entry was created, so DisposeAsync skips the Repo.remove
    /// call.
    /// </summary>
    private int _gridParentRepoId = -1;
    private IJSObjectReference _gridParent = default!;

    // 
    // Grid Data.
    //

    [Parameter, EditorRequired]
    public required string GridParentId { get; set; }

    [Inject]
    protected IConfigApi ConfigApi { get; set; } = default!;

    protected int GridTotal { get; set; } = default!;

    public IEnumerable<TViewModel> GridViewModels { get; protected set; } = default!;

    protected Dictionary<string, string> GridFieldNameODataMappings { get; set; } = default!;

    protected RadzenGridSettings GridSettings { get; set; } = default!;

    protected Dictionary<string, string> GridColumTitles { get; set; } = default!;

    protected bool IsGridInitialized { get; set; }

    protected int ParentHeight { get; set; } = 200;

    //
    // Abstract methods.
    //

    protected abstract void InitializeColumns();

    /// <summary>
    /// Called when the grid needs data.
    /// </summary>
    /// <param name="args">The load data arguments.</param>
    protected abstract Task OnGridLoadDataAsync(LoadDataArgs args);

    //
    // Virtual methods.
    //

    [JSInvokable]
    public virtual void SetGridParentDimensions(int width, int height)
    {
        // JavaScript calls this by name after subscribeForResizeEvents. Only the height is kept;
        // width is ignored here, but overrides may use it.
        ParentHeight = height;
    }

    /// <summary>
    /// Reloads the grid.
    /// </summary>
    public virtual void Reload()
    {
        // DataGrid may still be null before the grid has rendered, so the call is skipped then.
        DataGrid?.Reload();
    }

    /// <summary>
    /// Gets the view models.
    /// </summary>
    /// <returns>The view models.</returns>
    public virtual IEnumerable<TViewModel> GetViewModels()
    {
        return GridViewModels;
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        InitializeColumns();
    }

    /// <summary>
    /// Initializes the grid layout.
    /// </summary>
    protected virtual async Task<ErrorOr<Success>> InitializeGridLayoutAsync()
    {
        return await ErrorHandlerContextAsync(async () =>
        {
            // JavaScript holds this reference to call SetGridParentDimensions; DisposeAsync
            // releases it.
            _thisPageRef = DotNetObjectReference.Create(this);

            // The assembly version is added as a query string, so the module URL changes whenever
            // the assembly version changes.
            _moduleElemAccess = await JS.InvokeAsync<IJSObjectReference>(
                "import",
                $"./_content/LanriNor.Mobile.Client.Components/js/elem_access.min.js?v={typeof(RadzenGridBaseComponent<TComponent, TViewModel>).Assembly.GetName().Version}");

            // Repo.create returns an id, and Repo.get uses that id to fetch the object that wraps
            // the element with id GridParentId.
            _gridParentRepoId = await _moduleElemAccess.InvokeAsync<int>("Repo.create");

            _gridParent = await _moduleElemAccess.InvokeAsync<IJSObjectReference>(
                "Repo.get", _gridParentRepoId);

            var result = await _gridParent.InvokeAsync<bool>(
                "initialize", _thisPageRef, GridParentId);

            int parentHeight = await _gridParent.InvokeAsync<int>(
                "getClientHeight");

            // This sets the starting height; later changes come only through the resize callback.
            ParentHeight = parentHeight;

            // The method name is passed with nameof, so renaming SetGridParentDimensions keeps the
            // JavaScript callback in step.
            await _gridParent.InvokeVoidAsync(
                "subscribeForResizeEvents",
                nameof(SetGridParentDimensions));


            // This is reached only after every interop step above has returned.
            IsGridInitialized = true;
            return ErrorOr.Result.Success;
        });
    }


    /// <summary>
    /// Loads the grid settings from the backend.
    /// </summary>
    protected virtual async Task<ErrorOr<Success>> LoadMySettingsAsync()
    {
        (await ConfigApi.GetUserConfigAsync<RadzenGridSettings>(SettingKey_GridColumnOrder, CancellationToken))
            .ThenDo(result =>
                    {
                        // GridSettings must already be set. Only columns present both in the
                        // current layout and in the saved settings take saved values; saved
                        // columns not in the layout are ignored. ThenDo runs only on a successful
                        // fetch, so a failed fetch leaves GridSettings unchanged and Success is
                        // still returned.
                        foreach (var newValue in GridSettings.Columns)
                        {
                            if (result.Columns.TryGetValue(newValue.Key, out var col))
                            {
                                newValue.Value.CopySettingsFrom(col);
                            }
                        }
                    });

        return ErrorOr.Result.Success;
    }


    /// <summary>
    /// Gets the column title.
    /// </summary>
    protected virtual string GetColumnTitle(string propertyName)
    {
        // With no title for "Name", the method returns "Name".
        if (GridColumTitles.TryGetValue(propertyName, out var title))
        {
            return title;
        }

        return propertyName;
    }

    /// <summary>
    /// Resets the grid to its default state.
    /// </summary>
    public virtual void ResetGridIntoDefaultState()
    {
        if (DataGrid == null)
        {
            return;
        }

        // Columns are rebuilt before the grid reset so the grid picks up the default layout. The
        // save is not awaited because this method is void.
        InitializeColumns();
        DataGrid.Reset(true, false);
        DataGrid.Reload();
        _ = SaveGridSettingsAsync();
    }

    /// <summary>
    /// Handles when a column is reordered.
    /// </summary>
    protected virtual async Task OnGridColumnReorderedAsync(DataGridColumnReorderedEventArgs<TViewModel> e)
    {
        if (e.Column == null)
        {
            return;
        }

        // Both indices and the property name are passed, so GridSettings can move the column from
        // its old position to its new one.
        GridSettings.HandleColumnReordered(e.Column.Property, e.NewIndex, e.OldIndex);
        await SaveGridSettingsAsync();
    }


    /// <summary>
    /// Handles when picked columns change.
    /// </summary>
    protected virtual async Task OnDataGridPickedColumnsChanged(DataGridPickedColumnsChangedEventArgs<TViewModel> e)
    {
        // Each column reported by the picker has its current visibility written, keyed by property
        // name.
        e.Columns.ForEach(x =>
        {
            GridSettings.GetColumn(x.Property).Visible = x.GetVisible();
        });
        await SaveGridSettingsAsync();
    }

    /// <summary>
    /// Handles when a column is resized.
    /// </summary>
    protected virtual async Task OnDataGridColumnResizedAsync(DataGridColumnResizedEventArgs<TViewModel> e)
    {
        if (e.Column == null)
        {
            return;
        }

        GridSettings.GetColumn(e.Column.Property).Width = e.Column.GetWidth();
        await SaveGridSettingsAsync();
    }

    /// <summary>
    /// Saves the grid settings to the backend.
    /// </summary>
    protected virtual async Task SaveGridSettingsAsync()
    {
        // The whole GridSettings is saved under the same key LoadMySettingsAsync reads, replacing
        // the earlier value.
        await ConfigApi.SaveUserConfigAsync(SettingKey_GridColumnOrder,
            new CreateUpdateConfigRequest(GridSettings), CancellationToken);
    }

    public virtual async ValueTask DisposeAsync()
    {
        if (_gridParent != null)
        {
            // Each cleanup step has its own try, so a failure, for example when the JavaScript
            // runtime is already gone, doesn't stop the steps after it. Unsubscribing comes before
            // the reference is disposed.
            try { await _gridParent.InvokeVoidAsync("unsubscribeFromResizeEvents"); } catch { }
            try { await _gridParent.DisposeAsync(); } catch { }
        }

        _thisPageRef?.Dispose();

        if (_moduleElemAccess != null && _gridParentRepoId != -1)
        {
            if (_gridParentRepoId != -1)
            {
                // This removes the repository entry created in InitializeGridLayoutAsync while the
                // module is still usable, before the module itself is disposed.
                try { await _moduleElemAccess.InvokeVoidAsync("Repo.remove", _gridParentRepoId); } catch { }
            }

            try { await _moduleElemAccess.DisposeAsync(); } catch { }
        }
    }
}
