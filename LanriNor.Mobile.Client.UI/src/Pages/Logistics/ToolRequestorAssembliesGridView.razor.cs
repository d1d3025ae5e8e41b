/*
 * Shows tools matching a search text supplied by the parent in a Radzen data grid, with an image
 * column and a per-row add button. The grid is built by hand in BuildRenderTree. The first render
 * loads the grid layout and saved settings, and the grid only appears once IsGridInitialized
 * allows it. A change of SearchTextValue sets a reload flag in OnParametersSet; OnAfterRenderAsync
 * consumes it by calling Reload on the captured grid, which comes back through LoadData into
 * OnGridLoadDataAsync. That method turns the grid's paging, sorting and filter arguments into an
 * OData request, and LoadAssembliesAsync adds the search filter, fetches the rows and their
 * pictures, and fills GridViewModels and GridTotal.
 */
using AntDesign;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

/// <summary>
/// Server-driven grid of ToolViewModel rows; the base component supplies the grid state, settings
/// persistence and column event handlers used below.
/// </summary>
public class ToolRequestorAssembliesGridView : RadzenGridBaseComponent<ToolRequestorAssembliesGridView, ToolViewModel>
{
    [Inject] private IToolsApi ToolsApi { get; set; } = null!;

    /// <summary>
    /// Drives the query: below three characters the grid stays empty, and any change to it
    /// schedules a grid reload.
    /// </summary>
    [Parameter, EditorRequired] public required string SearchTextValue { get; set; }

    /// <summary>
    /// Raised by the add button with the row's underlying Tool entity.
    /// </summary>
    [Parameter, EditorRequired] public required EventCallback<Tool> OnAddAssembly { get; set; }

    /// <summary>
    /// Radzen fills the placeholders with the current page, the page count and the total item count
    /// taken from GridTotal.
    /// </summary>
    private string PagingSummaryText => "Page {0} of {1} ({2} items)";

    /// <summary>
    /// Cell template for the image column: an AntDesign Image with click-to-preview, sized to 5vw.
    /// ImageSrc holds a data URL only for rows whose picture request succeeded in
    /// LoadAssembliesAsync.
    /// </summary>
    private RenderFragment<ToolViewModel> ImageTemplate => (model) => (builder) =>
    {
        builder.OpenComponent<AntDesign.Image>(64);
        builder.AddComponentParameter(65, "Preview", true);
        builder.AddComponentParameter(66, "Src", model.ImageSrc.Length > 0 ? model.ImageSrc : string.Empty);
        builder.AddComponentParameter(67, "Width", "5vw");
        builder.CloseComponent();
    };

    private RenderFragment<ToolViewModel> AddButtonTemplate => (model) => (builder) =>
    {
        builder.OpenComponent<MudIconButton>(68);
        // The icon is given as inline SVG path markup, which MudIconButton renders directly.
        builder.AddComponentParameter(69, nameof(MudIconButton.Icon), "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
        builder.AddComponentParameter(70, nameof(MudIconButton.Color), MudBlazor.Color.Primary);
        builder.AddComponentParameter(71, nameof(MudIconButton.Size), Size.Small);
        // The lambda captures this row's model, so a click passes that row's Entity to
        // OnAddAssembly; creating the callback with this as receiver lets the component re-render
        // after the handler runs.
        builder.AddComponentParameter(72, nameof(MudIconButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnAddAssembly.InvokeAsync(model.Entity)));
        builder.CloseComponent();
    };

    /// <summary>
    /// Hash of the last seen SearchTextValue, updated through HasParameterChanged so a change can
    /// be detected across parameter sets.
    /// </summary>
    private int _searchTextHash;
    /// <summary>
    /// Set when the search text changes and cleared once OnAfterRenderAsync has called Reload, so
    /// each change produces one reload.
    /// </summary>
    private bool _needGridReload;

    public ToolRequestorAssembliesGridView()
    {
        // Key under which the base component keeps this grid's saved column settings; set in the
        // constructor so it is in place before any lifecycle method runs.
        SettingKey_GridColumnOrder = "tool-requestor-assemblies-grid-state-csharp";
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Nothing is rendered until layout and saved settings are loaded, so the grid never
        // requests data with default columns.
        if (IsGridInitialized)
        {
            __builder.OpenComponent<RadzenDataGrid<ToolViewModel>>(0);
            __builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
            // With LoadData set, the grid does no paging, sorting or filtering itself; it asks
            // OnGridLoadDataAsync for each change and shows whatever GridViewModels and GridTotal
            // hold afterwards.
            __builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<LoadDataArgs>((object)this, new System.Func<LoadDataArgs, System.Threading.Tasks.Task>(OnGridLoadDataAsync)));
            __builder.AddComponentParameter(3, "Data", GridViewModels);
            // The total of all matches, not of the current page; the pager and the paging summary
            // are computed from it.
            __builder.AddComponentParameter(4, "Count", GridTotal);
            __builder.AddComponentParameter(5, "AllowFiltering", true);
            __builder.AddComponentParameter(6, "AllowColumnResize", true);
            __builder.AddComponentParameter(7, "AllowColumnPicking", true);
            __builder.AddComponentParameter(8, "AllowRowSelectOnRowClick", true);
            __builder.AddComponentParameter(9, "AllowColumnReorder", true);
            __builder.AddComponentParameter(10, "AllowSorting", true);
            __builder.AddComponentParameter(11, "AllowPaging", true);
            __builder.AddComponentParameter(12, "ColumnsPickerAllowFiltering", true);
            __builder.AddComponentParameter(13, "ColumnWidth", "200px");
            __builder.AddComponentParameter(14, "ShowPagingSummary", true);
            __builder.AddComponentParameter(15, "PagingSummaryFormat", PagingSummaryText);
            __builder.AddComponentParameter(16, "Responsive", true);
            __builder.AddComponentParameter(17, "FilterPopupRenderMode", PopupRenderMode.Initial);
            __builder.AddComponentParameter(18, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
            __builder.AddComponentParameter(19, "FilterMode", FilterMode.Advanced);
            __builder.AddComponentParameter(20, "Density", Density.Compact);
            // Filters on different columns are combined with Or by the grid before they reach the
            // OData request.
            __builder.AddComponentParameter(21, "LogicalFilterOperator", LogicalFilterOperator.Or);
            __builder.AddComponentParameter(22, "SelectionMode", DataGridSelectionMode.Single);
            __builder.AddComponentParameter(23, "ColumnReordered", EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<ToolViewModel>>(this, OnGridColumnReorderedAsync));
            __builder.AddComponentParameter(24, "ColumnResized", EventCallback.Factory.Create<DataGridColumnResizedEventArgs<ToolViewModel>>(this, OnDataGridColumnResizedAsync));
            __builder.AddComponentParameter(25, "PickedColumnsChanged", EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<ToolViewModel>>(this, OnDataGridPickedColumnsChanged));
            __builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
            // Starts at 25 rows per page; the user can switch to any size in GridPageSizeOptions.
            __builder.AddComponentParameter(27, "PageSize", 25);
            __builder.AddAttribute(28, "Columns", (RenderFragment)((columnsBuilder) =>
            {
                // Plain data columns are emitted first, then templated ones; every column's flags,
                // widths and order come from GridSettings, so saved user layouts take effect here.
                foreach (var c in GridSettings.Columns.Values.Where((s) => !s.HasTemplate))
                {
                    columnsBuilder.OpenComponent<RadzenDataGridColumn<ToolViewModel>>(29);
                    columnsBuilder.AddComponentParameter(30, "UniqueID", c.UniqueID);
                    columnsBuilder.AddComponentParameter(31, "Property", c.Property);
                    columnsBuilder.AddComponentParameter(32, "Sortable", c.Sortable);
                    columnsBuilder.AddComponentParameter(33, "Filterable", c.Filterable);
                    columnsBuilder.AddComponentParameter(34, "Title", GetColumnTitle(c.Property));
                    columnsBuilder.AddComponentParameter(35, "TextAlign", c.TextAlign);
                    columnsBuilder.AddComponentParameter(36, "OrderIndex", c.OrderIndex);
                    columnsBuilder.AddComponentParameter(37, "Visible", c.Visible);
                    columnsBuilder.AddComponentParameter(38, "MinWidth", c.MinWidth);
                    columnsBuilder.AddComponentParameter(39, "Width", c.Width);
                    columnsBuilder.AddComponentParameter(40, "MaxWidth", c.MaxWidth);
                    columnsBuilder.AddComponentParameter(41, "Reorderable", c.Reorderable);
                    columnsBuilder.AddComponentParameter(42, "Pickable", c.Pickable);
                    columnsBuilder.AddComponentParameter(43, "Frozen", c.Frozen);
                    columnsBuilder.AddComponentParameter(44, "SortOrder", c.SortOrder);
                    // Keying each column by its property lets Blazor keep the same column
                    // component when columns are reordered, instead of rebuilding them by
                    // position.
                    columnsBuilder.SetKey(c.Property);
                    columnsBuilder.CloseComponent();
                }
                // The foreach variable is a fresh one per iteration, so each Template lambda below
                // uses its own column's settings.
                foreach (RadzenColumnSettings<ToolViewModel> settings in GridSettings.Columns.Values.FindTemplatedColumns<ToolViewModel>())
                {
                    columnsBuilder.OpenComponent<RadzenDataGridColumn<ToolViewModel>>(45);
                    columnsBuilder.AddComponentParameter(46, "UniqueID", settings.UniqueID);
                    columnsBuilder.AddComponentParameter(47, "Property", settings.Property);
                    columnsBuilder.AddComponentParameter(48, "Sortable", settings.Sortable);
                    columnsBuilder.AddComponentParameter(49, "Filterable", settings.Filterable);
                    columnsBuilder.AddComponentParameter(50, "Title", GetColumnTitle(settings.Property));
                    columnsBuilder.AddComponentParameter(51, "TextAlign", settings.TextAlign);
                    columnsBuilder.AddComponentParameter(52, "OrderIndex", settings.OrderIndex);
                    columnsBuilder.AddComponentParameter(53, "Visible", settings.Visible);
                    columnsBuilder.AddComponentParameter(54, "MinWidth", settings.MinWidth);
                    columnsBuilder.AddComponentParameter(55, "Width", settings.Width);
                    columnsBuilder.AddComponentParameter(56, "MaxWidth", settings.MaxWidth);
                    columnsBuilder.AddComponentParameter(57, "Reorderable", settings.Reorderable);
                    columnsBuilder.AddComponentParameter(58, "Pickable", settings.Pickable);
                    columnsBuilder.AddComponentParameter(59, "Frozen", settings.Frozen);
                    columnsBuilder.AddComponentParameter(60, "SortOrder", settings.SortOrder);
                    columnsBuilder.AddAttribute(61, "Template", (RenderFragment<ToolViewModel>)((data) => (templateBuilder) =>
                    {
                        // Renders the column's own template (image or add button) for the row
                        // being drawn.
                        templateBuilder.AddContent(62, settings.Template(data));
                    }));
                    columnsBuilder.SetKey(settings.Property);
                    columnsBuilder.CloseComponent();
                }
            }));
            // Stores the rendered grid instance so OnAfterRenderAsync can call Reload on it; it is
            // only set after the grid has rendered once.
            __builder.AddComponentReferenceCapture(63, (reference) =>
            {
                DataGrid = (RadzenDataGrid<ToolViewModel>)reference;
            });
            __builder.CloseComponent();
        }
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // Or-ing in the previous value keeps a reload that was requested but not yet consumed,
        // even if another parameter set arrives before the next render.
        _needGridReload = HasParameterChanged(ref _searchTextHash, SearchTextValue) || _needGridReload;
        if (_needGridReload)
        {
            // With no grid rendered yet there is nothing to reload, so the flag is dropped rather
            // than firing a second load right after the grid first appears.
            if (!IsGridInitialized)
            {
                _needGridReload = false;
            }
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // ThenAsync runs LoadMySettingsAsync only if InitializeGridLayoutAsync succeeded;
            // otherwise the first error is carried through to result.
            var result = await LoadingState.DoExecuteAsync(async () => await (await InitializeGridLayoutAsync())
                .ThenAsync(async _ => await LoadMySettingsAsync()));

            // Only the first error is logged; success needs no action.
            result.SwitchFirst(_ => { }, error => LogError($"An error occured while initializing the assemblies search grid: {error.Description}"));

            // Needed because BuildRenderTree produced nothing while the grid was not initialized;
            // this render shows the grid.
            StateHasChanged();
        }
        else
        {
            if (_needGridReload)
            {
                // Cleared before Reload so the render that follows the reload does not trigger
                // another one.
                _needGridReload = false;
                DataGrid?.Reload();
            }
        }
    }

    protected override void InitializeColumns()
    {
        // Maps grid field names to OData field names for sorting and filtering; the image and add
        // columns are absent because they are neither sortable nor filterable.
        GridFieldNameODataMappings = new()
        {
            { nameof(ToolViewModel.Nr), nameof(ToolViewModel.Nr) },
            { nameof(ToolViewModel.Descript), nameof(ToolViewModel.Descript) },
            { nameof(ToolViewModel.OldName), nameof(ToolViewModel.OldName) },
            { nameof(ToolViewModel.Design), nameof(ToolViewModel.Design) },
            { nameof(ToolViewModel.Sort), nameof(ToolViewModel.Sort) }
        };

        // Seven columns in initial order 0 to 6. The image column is frozen with equal min, width
        // and max so it cannot change size, and both templated columns are excluded from sorting,
        // filtering, reordering and the column picker. The five data columns keep the
        // RadzenColumnSettings defaults for every other flag.
        GridSettings = new()
        {
            Columns = new()
            {
                { nameof(ToolViewModel.ImageSrc), new RadzenColumnSettings<ToolViewModel> {
                    Property = nameof(ToolViewModel.ImageSrc),
                    OrderIndex = 0,
                    Visible = true,
                    HasTemplate = true,
                    Template = ImageTemplate,
                    MinWidth = "7.188rem",
                    Width = "7.188rem",
                    MaxWidth = "7.188rem",
                    Sortable = false,
                    Filterable = false,
                    Reorderable = false,
                    Pickable = false,
                    Frozen = true
                }},
                {
                    nameof(ToolViewModel.Nr), new()
                    {
                        Property = nameof(ToolViewModel.Nr),
                        OrderIndex = 1,
                        Visible = true
                    }
                },
                {
                    nameof(ToolViewModel.Descript), new()
                    {
                        Property = nameof(ToolViewModel.Descript),
                        OrderIndex = 2,
                        Visible = true
                    }
                },
                {
                    nameof(ToolViewModel.OldName), new()
                    {
                        Property = nameof(ToolViewModel.OldName),
                        OrderIndex = 3,
                        Visible = true
                    }
                },
                {
                    nameof(ToolViewModel.Design), new()
                    {
                        Property = nameof(ToolViewModel.Design),
                        OrderIndex = 4,
                        Visible = true
                    }
                },
                {
                    nameof(ToolViewModel.Sort), new()
                    {
                        Property = nameof(ToolViewModel.Sort),
                        OrderIndex = 5,
                        Visible = true
                    }
                },
                { nameof(ToolViewModel.AddAction), new RadzenColumnSettings<ToolViewModel> {
                    Property = nameof(ToolViewModel.AddAction),
                    OrderIndex = 6,
                    Visible = true,
                    HasTemplate = true,
                    Template = AddButtonTemplate,
                    Width = "3.5rem",
                    Sortable = false,
                    Filterable = false,
                    Reorderable = false,
                    Pickable = false
                }},
            }
        };

        // Header text per column, read through GetColumnTitle; the image and add columns get empty
        // headers.
        GridColumTitles = new()
        {
            { nameof(ToolViewModel.ImageSrc), string.Empty },
            { nameof(ToolViewModel.Nr), Translations.ToolAssemblies_IdentNo_Title },
            { nameof(ToolViewModel.Descript), Translations.ToolAssemblies_Descript_Title },
            { nameof(ToolViewModel.OldName), Translations.ToolAssemblies_AltCode_Title },
            { nameof(ToolViewModel.Design), Translations.ToolAssemblies_Design_Title },
            { nameof(ToolViewModel.Sort), Translations.ToolAssemblies_Sort_Title },
            { nameof(ToolViewModel.AddAction), "" }
        };
    }

    protected override async Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        // Short search texts skip the API entirely: "ab" gives an empty grid with total 0, "abc"
        // runs the query.
        if (SearchTextValue.Length < 3)
        {
            GridViewModels = Enumerable.Empty<ToolViewModel>();
            GridTotal = 0;

            return;
        }

        // The request carries the grid's paging, sorting and column filters, with field names
        // translated through GridFieldNameODataMappings.
        await LoadAssembliesAsync(args.CreateODataRequest(GridFieldNameODataMappings));
    }

    private async Task LoadAssembliesAsync(ODataRequest odataRequest)
    {
        await LoadingState.DoExecuteAsync(async () =>
        {
            // Doubling single quotes is how OData escapes them in string literals, so "O'Neil"
            // becomes 'O''Neil' and the literal stays closed.
            string searchText = SearchTextValue.Replace("'", "''");

            // A row matches when any of the four fields contains the search text.
            string filter = $"(contains(descript, '{searchText}') or " +
              $"contains(design, '{searchText}') or " +
              $"contains(sort, '{searchText}') or " +
              $"contains(OldName, '{searchText}'))";

            // The search filter is AND-combined with any column filters from the grid, so a row
            // must match both the search text and the column filters. The column filter is wrapped
            // in parentheses so its own and/or operators stay grouped, for example "(contains(...)
            // or ...) and (Nr eq 5 and Sort eq 'X')".
            odataRequest.Filter = string.IsNullOrEmpty(odataRequest.Filter)
                ? filter
                : $"{filter} and ({odataRequest.Filter})";

            // Also loads the related class and machine records with each tool.
            odataRequest.Expand = "classNrNavigation, machineNrNavigation";

            // Asks the server for the total match count, which becomes GridTotal.
            odataRequest.Count = true;

            // The component's CancellationToken is passed on, so pending requests can be abandoned
            // with the component.
            var assembliesResult = await ToolsApi.GetToolsAsync(odataRequest, CancellationToken);

            await assembliesResult.SwitchFirstAsync(async result =>
            {
                // Set from the server's count, so the pager reflects all matching tools rather
                // than the current page.
                GridTotal = Convert.ToInt32(result.Count);

                // Materialized into a list so each view model can be given its image before the
                // grid sees it.
                List<ToolViewModel> vm = [.. result.Value.Select(t => t.ToToolRequestorViewModel())];

                foreach (var item in vm)
                {
                    // One picture request per row, each awaited in turn, so a full page of 25 rows
                    // costs 25 sequential calls after the list request.
                    var imageResult = await ToolsApi.GetToolPicAsync(item.Nr, null, CancellationToken);
                    imageResult.SwitchFirst(picResult => 
                    {
                        // The base64 picture payload is wrapped in a PNG data URL that the image
                        // template can use as its source; a failed request leaves the row's image
                        // as it was.
                        item.ImageSrc = $"data:image/png;base64,{picResult}";
                    }, _ => { });
                }

                // Assigned only after every picture request has finished, so the grid shows the
                // rows with their images in one update.
                GridViewModels = vm;
            }, error =>
            {
                // On failure the error is logged and the grid is emptied rather than keeping rows
                // from an earlier search.
                LogError($"{nameof(ToolsApi)}.{nameof(ToolsApi.GetToolsAsync)}: {error.Description}");

                GridViewModels = Enumerable.Empty<ToolViewModel>();
                GridTotal = 0;

                return Task.CompletedTask;
            });

            // Both outcomes are handled inside, so the wrapped call always reports success to
            // LoadingState.
            return ErrorOr.Result.Success;
        });
    }
}
