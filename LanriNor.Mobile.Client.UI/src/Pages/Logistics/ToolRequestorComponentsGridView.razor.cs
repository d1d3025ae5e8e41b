/*
 * Shows a Radzen data grid of parts that match a search text given by the parent, and lets the
 * user pick a part through a per-row add button. Nothing renders until the base component reports
 * IsGridInitialized. The first OnAfterRenderAsync initializes the grid layout and saved settings,
 * then calls StateHasChanged so the grid appears. When SearchTextValue changes, OnParametersSet
 * flags a reload, and the next render calls DataGrid.Reload. That reload goes through
 * OnGridLoadDataAsync and LoadPartsAsync, which fill GridViewModels and GridTotal for the grid to
 * bind to.
 */
using Microsoft.AspNetCore.Components;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using ErrorOr;
using LanriNor.Mobile.Client.Domain.Localization;
using AntDesign;
using MudBlazor;
namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class ToolRequestorComponentsGridView : RadzenGridBaseComponent<ToolRequestorComponentsGridView, PartViewModel>
{
    /// <summary>
    /// Holds the last hash of SearchTextValue. HasParameterChanged takes it by ref, so a new search
    /// text can be detected between parameter sets.
    /// </summary>
    private int _searchTextHash;
    /// <summary>
    /// Set by OnParametersSet when the search text changes. OnAfterRenderAsync clears it and
    /// reloads the grid.
    /// </summary>
    private bool _needGridReload;
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Until IsGridInitialized is true, the component renders nothing. The first-render path in
        // OnAfterRenderAsync must therefore call StateHasChanged itself once initialization has
        // run.
        if (IsGridInitialized)
        {
            __builder.OpenComponent<global::Radzen.Blazor.RadzenDataGrid<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>>(0);
            __builder.AddComponentParameter(1, "Style", (string)($"height:{ParentHeight}px"));
            // LoadData makes paging, sorting and filtering server-driven. The grid calls
            // OnGridLoadDataAsync and shows whatever Data and Count hold afterwards.
            __builder.AddComponentParameter(2, "LoadData", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Radzen.LoadDataArgs>(this, OnGridLoadDataAsync));
            __builder.AddComponentParameter(3, "Data", GridViewModels);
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
            __builder.AddComponentParameter(17, "FilterPopupRenderMode", global::Radzen.PopupRenderMode.Initial);
            __builder.AddComponentParameter(18, "FilterCaseSensitivity", global::Radzen.FilterCaseSensitivity.CaseInsensitive);
            __builder.AddComponentParameter(19, "FilterMode", global::Radzen.FilterMode.Advanced);
            __builder.AddComponentParameter(20, "Density", global::Radzen.Density.Compact);
            __builder.AddComponentParameter(21, "LogicalFilterOperator", global::Radzen.LogicalFilterOperator.Or);
            __builder.AddComponentParameter(22, "SelectionMode", global::Radzen.DataGridSelectionMode.Single);
            __builder.AddComponentParameter(23, "ColumnReordered", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Radzen.DataGridColumnReorderedEventArgs<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>>(this, OnGridColumnReorderedAsync));
            __builder.AddComponentParameter(24, "ColumnResized", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Radzen.DataGridColumnResizedEventArgs<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>>(this, OnDataGridColumnResizedAsync));
            __builder.AddComponentParameter(25, "PickedColumnsChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Radzen.DataGridPickedColumnsChangedEventArgs<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>>(this, OnDataGridPickedColumnsChanged));
            __builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
            // Each grid starts at 25 rows per page. Because of that, one load can trigger up to 25
            // picture requests in LoadPartsAsync.
            __builder.AddComponentParameter(27, "PageSize", (int)(25));
            __builder.AddAttribute(28, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((columnsBuilder) => {
                // The first loop renders the plain data columns. The ImageSrc and AddAction
                // settings set HasTemplate, so this filter excludes them and they are rendered by
                // the second loop through their Template. Each column passes its own OrderIndex.
                foreach (var c in GridSettings.Columns.Values.Where(s => !s.HasTemplate))
                {
                    columnsBuilder.OpenComponent<global::Radzen.Blazor.RadzenDataGridColumn<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>>(29);
                    columnsBuilder.AddComponentParameter(30, "UniqueID", (string)(c.UniqueID));
                    columnsBuilder.AddComponentParameter(31, "Property", (string)(c.Property));
                    columnsBuilder.AddComponentParameter(32, "Sortable", (bool)(c.Sortable));
                    columnsBuilder.AddComponentParameter(33, "Filterable", (bool)(c.Filterable));
                    columnsBuilder.AddComponentParameter(34, "Title", (string)(GetColumnTitle(c.Property)));
                    columnsBuilder.AddComponentParameter(35, "TextAlign", (global::Radzen.TextAlign)(c.TextAlign));
                    columnsBuilder.AddComponentParameter(36, "OrderIndex", (int?)(c.OrderIndex));
                    columnsBuilder.AddComponentParameter(37, "Visible", (bool)(c.Visible));
                    columnsBuilder.AddComponentParameter(38, "MinWidth", (string)(c.MinWidth));
                    columnsBuilder.AddComponentParameter(39, "Width", (string)(c.Width));
                    columnsBuilder.AddComponentParameter(40, "MaxWidth", (string)(c.MaxWidth));
                    columnsBuilder.AddComponentParameter(41, "Reorderable", (bool)(c.Reorderable));
                    columnsBuilder.AddComponentParameter(42, "Pickable", (bool)(c.Pickable));
                    columnsBuilder.AddComponentParameter(43, "Frozen", (bool)(c.Frozen));
                    columnsBuilder.AddComponentParameter(44, "SortOrder", (global::Radzen.SortOrder?)(c.SortOrder));
                    // Keying on Property keeps each column component matched to its settings entry
                    // when columns are reordered or hidden, so Property must be unique across the
                    // dictionary.
                    columnsBuilder.SetKey(c.Property);
                    columnsBuilder.CloseComponent();
                }
                foreach (var settings in GridSettings.Columns.Values.FindTemplatedColumns<PartViewModel>())
                {
                    columnsBuilder.OpenComponent<global::Radzen.Blazor.RadzenDataGridColumn<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>>(45);
                    columnsBuilder.AddComponentParameter(46, "UniqueID", (string)(settings.UniqueID));
                    columnsBuilder.AddComponentParameter(47, "Property", (string)(settings.Property));
                    columnsBuilder.AddComponentParameter(48, "Sortable", (bool)(settings.Sortable));
                    columnsBuilder.AddComponentParameter(49, "Filterable", (bool)(settings.Filterable));
                    columnsBuilder.AddComponentParameter(50, "Title", (string)(GetColumnTitle(settings.Property)));
                    columnsBuilder.AddComponentParameter(51, "TextAlign", (global::Radzen.TextAlign)(settings.TextAlign));
                    columnsBuilder.AddComponentParameter(52, "OrderIndex", (int?)(settings.OrderIndex));
                    columnsBuilder.AddComponentParameter(53, "Visible", (bool)(settings.Visible));
                    columnsBuilder.AddComponentParameter(54, "MinWidth", (string)(settings.MinWidth));
                    columnsBuilder.AddComponentParameter(55, "Width", (string)(settings.Width));
                    columnsBuilder.AddComponentParameter(56, "MaxWidth", (string)(settings.MaxWidth));
                    columnsBuilder.AddComponentParameter(57, "Reorderable", (bool)(settings.Reorderable));
                    columnsBuilder.AddComponentParameter(58, "Pickable", (bool)(settings.Pickable));
                    columnsBuilder.AddComponentParameter(59, "Frozen", (bool)(settings.Frozen));
                    columnsBuilder.AddComponentParameter(60, "SortOrder", (global::Radzen.SortOrder?)(settings.SortOrder));
                    // The column's Template delegate turns each row model into the cell content,
                    // such as ImageTemplate or AddButtonTemplate.
                    columnsBuilder.AddAttribute(61, "Template", (Microsoft.AspNetCore.Components.RenderFragment<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>)((data) => (templateBuilder) => {
                        templateBuilder.AddContent(62, settings.Template(data));
                    }));
                    columnsBuilder.SetKey(settings.Property);
                    columnsBuilder.CloseComponent();
                }
            }));
            // The captured grid reference lets OnAfterRenderAsync call Reload when the search text
            // changes.
            __builder.AddComponentReferenceCapture(63, (reference) => {
                DataGrid = (global::Radzen.Blazor.RadzenDataGrid<global::LanriNor.Mobile.Client.UI.Models.Logistics.PartViewModel>)reference;
            });
            __builder.CloseComponent();
        }
    }
    [Inject]
    private IToolsApi ToolsApi { get; set; } = default!;

    /// <summary>
    /// Radzen fills the placeholders with the current page, the page count and the total item
    /// count, which comes from GridTotal.
    /// </summary>
    string PagingSummaryText => "Page {0} of {1} ({2} items)";

    /// <summary>
    /// OnGridLoadDataAsync shows an empty grid and makes no API call while this text is shorter
    /// than 3 characters.
    /// </summary>
    [Parameter, EditorRequired]
    public required string SearchTextValue { get; set; }

    /// <summary>
    /// Invoked with the row's Part entity when that row's add button is clicked.
    /// </summary>
    [Parameter, EditorRequired]
    public required EventCallback<Part> OnAddComponent { get; set; }

    RenderFragment<PartViewModel> ImageTemplate => model
        => builder =>
        {
            builder.OpenComponent<AntDesign.Image>(64);
            builder.AddComponentParameter(65, nameof(AntDesign.Image.Preview), true);
            // LoadPartsAsync sets ImageSrc to a base64 PNG data URL when that part's picture
            // request succeeds.
            builder.AddComponentParameter(66, nameof(AntDesign.Image.Src), model.ImageSrc.Length > 0 ? model.ImageSrc : string.Empty);
            builder.AddComponentParameter(67, nameof(AntDesign.Image.Width), "5vw");
            builder.CloseComponent();
        };

    private RenderFragment<PartViewModel> AddButtonTemplate => model
        => builder =>
        {
            builder.OpenComponent<MudIconButton>(68);
            // MudIconButton takes the icon as raw SVG path markup rather than as an icon name.
            builder.AddComponentParameter(69, nameof(MudIconButton.Icon), "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
            builder.AddComponentParameter(70, nameof(MudIconButton.Color), MudBlazor.Color.Primary);
            builder.AddComponentParameter(71, nameof(MudIconButton.Size), MudBlazor.Size.Small);
            // The lambda captures this row's model, so each button reports its own Entity.
            builder.AddComponentParameter(72, nameof(MudIconButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ()
                    => OnAddComponent.InvokeAsync(model.Entity)));
            builder.CloseComponent();
        };

    public ToolRequestorComponentsGridView()
    {
        // Set in the constructor, so the value is already in place before any lifecycle method of
        // the base class runs.
        SettingKey_GridColumnOrder = "tool-requestor-components-grid-state-csharp";
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // HasParameterChanged is the left operand, so it always runs and keeps the stored hash
        // current. OR-ing with the old flag keeps a reload that OnAfterRenderAsync has not
        // consumed yet from being lost when parameters arrive twice before a render.
        _needGridReload = HasParameterChanged(ref _searchTextHash, SearchTextValue) || _needGridReload;

        // Before the grid is initialized there is nothing to reload, so the flag is dropped. The
        // grid's first data load after initialization reads the current SearchTextValue anyway.
        if (_needGridReload && !IsGridInitialized)
        {
            _needGridReload = false;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // ThenAsync runs LoadMySettingsAsync only if InitializeGridLayoutAsync succeeded.
        // SwitchFirst then either ignores success or logs the description of the first error.
        if (firstRender)
        {
            (await LoadingState.DoExecuteAsync(async () => await (await InitializeGridLayoutAsync())
                .ThenAsync(async _ => await LoadMySettingsAsync())))
                .SwitchFirst(result => { },
                error =>
                {
                    LogError("An error occured while initializing the components search grid: " + error.Description);
                });

            // This is needed because the first render emitted nothing, and changes made after a
            // render do not re-render the component by themselves. It runs even when
            // initialization failed.
            StateHasChanged();
        }
        else if (_needGridReload)
        {
            // The flag is cleared before Reload so that a render triggered during the reload does
            // not start a second one. DataGrid is null until the grid has been rendered and
            // captured.
            _needGridReload = false;
            DataGrid?.Reload();
        }
    }

    protected override void InitializeColumns()
    {
        // Maps grid field names to OData property names for CreateODataRequest. The names are
        // identical here. The templated ImageSrc and AddAction columns are not mapped because they
        // are neither sortable nor filterable.
        GridFieldNameODataMappings = new()
        {
            { nameof(Part.Nr), nameof(Part.Nr) },
            { nameof(Part.Unr), nameof(Part.Unr) },
            { nameof(Part.Mid), nameof(Part.Mid) },
            { nameof(Part.Sort), nameof(Part.Sort) },
            { nameof(Part.Descript), nameof(Part.Descript) }
        };

        // The five data columns use plain RadzenColumnSettings with only order and visibility set.
        // The image column is frozen with a fixed 7.188rem width, and the add column is a narrow
        // 3.5rem action column.
        GridSettings = new()
        {
            Columns = new()
            {
                {
                    nameof(PartViewModel.ImageSrc),
                    new RadzenColumnSettings<PartViewModel>
                    {
                        Property = nameof(PartViewModel.ImageSrc),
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
                    }
                },
                {
                    nameof(PartViewModel.Nr),
                    new RadzenColumnSettings
                    {
                        Property = nameof(PartViewModel.Nr),
                        OrderIndex = 1,
                        Visible = true
                    }
                },
                {
                    nameof(PartViewModel.Unr),
                    new RadzenColumnSettings
                    {
                        Property = nameof(PartViewModel.Unr),
                        OrderIndex = 2,
                        Visible = true
                    }
                },
                {
                    nameof(PartViewModel.Mid),
                    new RadzenColumnSettings
                    {
                        Property = nameof(PartViewModel.Mid),
                        OrderIndex = 3,
                        Visible = true
                    }
                },
                {
                    nameof(PartViewModel.Sort),
                    new RadzenColumnSettings
                    {
                        Property = nameof(PartViewModel.Sort),
                        OrderIndex = 4,
                        Visible = true
                    }
                },
                {
                    nameof(PartViewModel.Descript),
                    new RadzenColumnSettings
                    {
                        Property = nameof(PartViewModel.Descript),
                        OrderIndex = 5,
                        Visible = true,
                    }
                },
                {
                    nameof(PartViewModel.AddAction),
                    new RadzenColumnSettings<PartViewModel>
                    {
                        Property = nameof(PartViewModel.AddAction),
                        OrderIndex = 6,
                        Visible = true,
                        HasTemplate = true,
                        Template = AddButtonTemplate,
                        Width = "3.5rem",
                        Sortable = false,
                        Filterable = false,
                        Reorderable = false,
                        Pickable = false
                    }
                }
            }
        };

        // GetColumnTitle looks titles up by Property. The image and add columns get empty headers.
        GridColumTitles = new()
        {
            { nameof(PartViewModel.ImageSrc), string.Empty },
            { nameof(PartViewModel.Nr), Translations.Components_ArticleNr_Text },
            { nameof(PartViewModel.Unr), Translations.Components_EDVNr_Text },
            { nameof(PartViewModel.Mid), Translations.Components_OrderNr_Text },
            { nameof(PartViewModel.Sort), Translations.Components_Sort_Text },
            { nameof(PartViewModel.Descript), Translations.Components_Descript_Title },
            { nameof(PartViewModel.AddAction), "" }
        };
    }

    protected override async Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        // A search text shorter than 3 characters clears the grid instead of querying the API. For
        // example, "ab" gives zero rows and a total of 0, and so does an empty text.
        if (SearchTextValue.Length < 3)
        {
            GridViewModels = Enumerable.Empty<PartViewModel>();
            GridTotal = 0;
            return;
        }

        // CreateODataRequest turns the grid's paging, sorting and column filter arguments into an
        // ODataRequest, using the field-name mappings.
        await LoadPartsAsync(args.CreateODataRequest(GridFieldNameODataMappings));
    }

    private async Task LoadPartsAsync(ODataRequest odataRequest)
        => await LoadingState.DoExecuteAsync(async () =>
        {
            // OData string literals escape a single quote by doubling it. For example, O'Brien
            // becomes O''Brien inside the quotes.
            var searchText = SearchTextValue.Replace("'", "''");
            // A part matches if any of the six fields contains the text. Fields such as uid, adapt
            // and design are searched even though they are not grid columns.
            var componentFilter = $"(contains(descript, '{searchText}') or "
                + $"contains(uid, '{searchText}') or "
                + $"contains(mid, '{searchText}') or "
                + $"contains(sort, '{searchText}') or "
                + $"contains(adapt, '{searchText}') or "
                + $"contains(design, '{searchText}'))";

            // The grid's own column filters are AND-ed with the search clause, so a row must match
            // both the search text and the column filters.
            odataRequest.Filter = string.IsNullOrEmpty(odataRequest.Filter)
                ? componentFilter
                : $"{componentFilter} and ({odataRequest.Filter})";

            // The expand pulls each part's site data in the same request. Count = true asks the
            // service for the total match count, so the pager can show all pages and not just the
            // current one.
            odataRequest.Expand = "siteParts($select=SiteNr,Place,Stock,Available,OrderQuant)";
            odataRequest.Count = true;
            await (await ToolsApi.GetPartsAsync(odataRequest, CancellationToken))
            .SwitchFirstAsync(async result =>
            {
                // result.Count is the total across all pages, while result.Value holds only the
                // current page's parts.
                GridTotal = Convert.ToInt32(result.Count);
                var partsView = result.Value.Select(p => p.ToToolRequestorViewModel()).ToList();

                // Pictures are fetched one at a time, one awaited call per part on the page. A
                // failed picture request is ignored and leaves that model's ImageSrc unchanged.
                foreach (var vm in partsView)
                {
                    (await ToolsApi.GetPartPicAsync(vm.Id, null, CancellationToken))
                        .SwitchFirst(picResult => vm.ImageSrc = $"data:image/png;base64," + picResult, _ => { });
                }

                // GridViewModels is assigned only after every picture request has finished, so the
                // grid receives the page with its images already attached.
                GridViewModels = partsView;
            }, error =>
            {
                // On a failed parts request the error is logged, and the rows and total are reset
                // so the grid does not keep showing the previous page.
                LogError($"{nameof(ToolsApi)}.{nameof(ToolsApi.GetPartsAsync)}: {error.Description}");
                GridViewModels = Enumerable.Empty<PartViewModel>();
                GridTotal = 0;

                return Task.CompletedTask;
            });

            // API failures are handled inside the switch above, so DoExecuteAsync always receives
            // success from this path.
            return ErrorOr.Result.Success;
        });
}
