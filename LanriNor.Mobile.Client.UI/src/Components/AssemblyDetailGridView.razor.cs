/*
 * Shows the parts of an assembly in a Radzen data grid that is built in code, with the rows taken
 * from the in-memory Parts list. InitializeColumns fills three dictionaries keyed by property
 * name: field mappings, column settings and localized titles. BuildRenderTree draws the grid from
 * these dictionaries. On the first render the layout is initialized and then the settings are
 * loaded, after which a second render shows the grid. The grid pulls each page through
 * OnGridLoadDataAsync, which filters, sorts and pages Parts with Dynamic LINQ. When Parts changes,
 * OnParametersSet raises a flag and the next OnAfterRenderAsync reloads the grid.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Dynamic.Core;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Assemblies;
using LanriNor.Mobile.Client.UI.Pages;
using Radzen;
using Radzen.Blazor;

namespace LanriNor.Mobile.Client.UI.Components;

/// <summary>
/// Grid component for AssemblyPartViewModel rows. Most of its state, such as GridSettings,
/// GridViewModels, GridTotal, DataGrid and IsGridInitialized, lives in the generic base class.
/// </summary>
public class AssemblyDetailGridView : RadzenGridBaseComponent<AssemblyDetailGridView, AssemblyPartViewModel>
{
    /// <summary>
    /// Passed by ref to HasParameterChanged together with Parts, so the value that call compares
    /// against is carried from one parameter set to the next.
    /// </summary>
    private int _partsHashCode;
    /// <summary>
    /// Pending-reload flag. OnParametersSet sets it when Parts changes, and OnAfterRenderAsync
    /// clears it and reloads the grid.
    /// </summary>
    private bool _needGridReload;

    public AssemblyDetailGridView()
    {
        // Key that this grid uses for its column-order setting in the base class; another string
        // gives this grid a separate setting name.
        SettingKey_GridColumnOrder = "assembly-detail-grid-state-csharp";
    }

    /// <summary>
    /// The whole row source. The grid never receives it directly: each load request derives
    /// GridViewModels and GridTotal from it.
    /// </summary>
    [Parameter, EditorRequired]
    public required IReadOnlyList<AssemblyPartViewModel> Parts { get; set; }

    /// <summary>
    /// Radzen fills {0}, {1} and {2} with the current page, the page count and the item count.
    /// </summary>
    private string PagingSummaryText => "Page {0} of {1} ({2} items)";

    /// <summary>
    /// Cell template for the Nr column, which renders a ComponentDetail with the row's Nr cast to
    /// int.
    /// </summary>
    private RenderFragment<AssemblyPartViewModel> ComponentDetailTemplate => (model) => builder =>
    {
        builder.OpenComponent<ComponentDetail>(0);
        builder.AddComponentParameter(1, "Nr", (int)model.Nr);
        builder.CloseComponent();
    };

    /// <summary>
    /// Cell template for the ImageSrc column, an AntDesign image with preview on and a width of
    /// 5vw. A null source is passed as an empty string.
    /// </summary>
    private RenderFragment<AssemblyPartViewModel> ImageTemplate => (model) => builder =>
    {
        builder.OpenComponent<AntDesign.Image>(0);
        builder.AddComponentParameter(1, "Preview", true);
        builder.AddComponentParameter(2, "Src", string.IsNullOrEmpty(model.ImageSrc) ? string.Empty : model.ImageSrc);
        builder.AddComponentParameter(3, "Width", "5vw");
        builder.CloseComponent();
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Renders nothing until initialization has finished; the StateHasChanged after the
        // first-render setup brings the grid in on the next render.
        if (!IsGridInitialized)
            return;

        builder.OpenComponent<RadzenDataGrid<AssemblyPartViewModel>>(0);
        builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
        // With LoadData set, the grid asks for rows through OnGridLoadDataAsync. Data and Count
        // below are the page and the filtered total that this method stores.
        builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<LoadDataArgs>(this, OnGridLoadDataAsync));
        builder.AddComponentParameter(3, "Data", GridViewModels);
        builder.AddComponentParameter(4, "Count", GridTotal);
        builder.AddComponentParameter(5, "AllowFiltering", true);
        builder.AddComponentParameter(6, "AllowColumnResize", true);
        builder.AddComponentParameter(7, "AllowColumnPicking", true);
        builder.AddComponentParameter(8, "AllowColumnReorder", true);
        builder.AddComponentParameter(9, "AllowRowSelectOnRowClick", true);
        builder.AddComponentParameter(10, "AllowSorting", true);
        builder.AddComponentParameter(11, "AllowPaging", true);
        builder.AddComponentParameter(12, "ColumnsPickerAllowFiltering", true);
        builder.AddComponentParameter(13, "ColumnWidth", "150px");
        builder.AddComponentParameter(14, "ShowPagingSummary", true);
        builder.AddComponentParameter(15, "PagingSummaryFormat", PagingSummaryText);
        builder.AddComponentParameter(16, "Responsive", true);
        builder.AddComponentParameter(17, "FilterPopupRenderMode", PopupRenderMode.Initial);
        builder.AddComponentParameter(18, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
        builder.AddComponentParameter(19, "FilterMode", FilterMode.Advanced);
        builder.AddComponentParameter(20, "Density", Density.Compact);
        builder.AddComponentParameter(21, "LogicalFilterOperator", LogicalFilterOperator.Or);
        builder.AddComponentParameter(22, "SelectionMode", DataGridSelectionMode.Single);
        builder.AddComponentParameter(23, "ColumnReordered",
            EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<AssemblyPartViewModel>>(this, OnGridColumnReorderedAsync));
        builder.AddComponentParameter(24, "ColumnResized",
            EventCallback.Factory.Create<DataGridColumnResizedEventArgs<AssemblyPartViewModel>>(this, OnDataGridColumnResizedAsync));
        builder.AddComponentParameter(25, "PickedColumnsChanged",
            EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<AssemblyPartViewModel>>(this, OnDataGridPickedColumnsChanged));
        builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
        // Initial page size; the user can choose other sizes from GridPageSizeOptions.
        builder.AddComponentParameter(27, "PageSize", 10);
        builder.AddAttribute(28, "Columns", (RenderFragment)(columnsBuilder =>
        {
            // Plain columns open at sequence 29 and take parameters 30–44, while templated columns
            // use 50, 51–65 and 70. The two ranges never overlap, because AddColumnParameters
            // writes exactly 15 values.
            foreach (var column in GridSettings.Columns.Values.Where(c => !c.HasTemplate))
            {
                columnsBuilder.OpenComponent<RadzenDataGridColumn<AssemblyPartViewModel>>(29);
                AddColumnParameters(columnsBuilder, 30, column);
                // Keying by Property ties each column component to its own property, so Blazor
                // does not reuse a column's instance for another one when order or visibility
                // changes.
                columnsBuilder.SetKey(column.Property);
                columnsBuilder.CloseComponent();
            }

            // Columns with templates are rendered after the plain ones and get a Template that
            // wraps the fragment stored in their settings.
            foreach (var settings in GridSettings.Columns.Values.FindTemplatedColumns<AssemblyPartViewModel>())
            {
                columnsBuilder.OpenComponent<RadzenDataGridColumn<AssemblyPartViewModel>>(50);
                AddColumnParameters(columnsBuilder, 51, settings);
                columnsBuilder.AddAttribute(70, "Template", (RenderFragment<AssemblyPartViewModel>)(data => templateBuilder =>
                {
                    // settings.Template is a fragment such as ComponentDetailTemplate or
                    // ImageTemplate, applied to this row.
                    templateBuilder.AddContent(0, settings.Template(data));
                }));
                columnsBuilder.SetKey(settings.Property);
                columnsBuilder.CloseComponent();
            }
        }));
        // Stores the rendered grid in DataGrid so that OnAfterRenderAsync can call Reload on it.
        // This 29 belongs to the outer builder and is separate from the 29 inside the column
        // fragment.
        builder.AddComponentReferenceCapture(29, value => DataGrid = (RadzenDataGrid<AssemblyPartViewModel>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes 15 parameters in a row starting at sequence. Starting from 30, SortOrder ends at 44.
    /// The title comes from GetColumnTitle and not from the settings object.
    /// </summary>
    private void AddColumnParameters(RenderTreeBuilder builder, int sequence, RadzenColumnSettings column)
    {
        builder.AddComponentParameter(sequence++, "UniqueID", column.UniqueID);
        builder.AddComponentParameter(sequence++, "Property", column.Property);
        builder.AddComponentParameter(sequence++, "Sortable", column.Sortable);
        builder.AddComponentParameter(sequence++, "Filterable", column.Filterable);
        builder.AddComponentParameter(sequence++, "Title", GetColumnTitle(column.Property));
        builder.AddComponentParameter(sequence++, "TextAlign", column.TextAlign);
        builder.AddComponentParameter(sequence++, "OrderIndex", column.OrderIndex);
        builder.AddComponentParameter(sequence++, "Visible", column.Visible);
        builder.AddComponentParameter(sequence++, "MinWidth", column.MinWidth);
        builder.AddComponentParameter(sequence++, "Width", column.Width);
        builder.AddComponentParameter(sequence++, "MaxWidth", column.MaxWidth);
        builder.AddComponentParameter(sequence++, "Reorderable", column.Reorderable);
        builder.AddComponentParameter(sequence++, "Pickable", column.Pickable);
        builder.AddComponentParameter(sequence++, "Frozen", column.Frozen);
        builder.AddComponentParameter(sequence, "SortOrder", column.SortOrder);
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // The OR keeps a reload that an earlier parameter set requested but no render has handled
        // yet.
        _needGridReload = HasParameterChanged(ref _partsHashCode, Parts) || _needGridReload;

        if (_needGridReload)
            // prevent loading the grid data before the grid is initialized
            if (!IsGridInitialized)
                _needGridReload = false;
    }

    /// <summary>
    /// On the first render LoadMySettingsAsync is chained with ThenAsync onto the result of
    /// InitializeGridLayoutAsync, and the whole chain runs inside LoadingState.DoExecuteAsync.
    /// SwitchFirst ignores a success and logs the first error's description.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            (await LoadingState.DoExecuteAsync(async () =>
                await (await InitializeGridLayoutAsync())
                .ThenAsync(async _ => await LoadMySettingsAsync())))
                .SwitchFirst(
                    result => { },
                    error =>
                    {
                        LogError($"An error occurred while initializing the assembly detail grid: {error.Description}");
                    });

            // Needed because BuildRenderTree returned early while the grid was not yet
            // initialized.
            StateHasChanged();
        }
        else if (_needGridReload)
        {
            // Cleared before Reload, so a render caused by the reload does not reload again.
            _needGridReload = false;

            // If the reference capture has not set DataGrid yet, the reload is skipped and the
            // flag stays cleared.
            DataGrid?.Reload();
        }
    }

    /// <summary>
    /// Field mappings, column settings and titles all use property names as keys, and every mapping
    /// points a name to itself.
    /// </summary>
    protected override void InitializeColumns()
    {
        GridFieldNameODataMappings = new()
        {
            { nameof(AssemblyPartViewModel.Nr), nameof(AssemblyPartViewModel.Nr) },
            { nameof(AssemblyPartViewModel.ImageSrc), nameof(AssemblyPartViewModel.ImageSrc) },
            { nameof(AssemblyPartViewModel.Uid), nameof(AssemblyPartViewModel.Uid) },
            { nameof(AssemblyPartViewModel.Descript), nameof(AssemblyPartViewModel.Descript) },
            { nameof(AssemblyPartViewModel.Mid), nameof(AssemblyPartViewModel.Mid) },
            { nameof(AssemblyPartViewModel.Unr), nameof(AssemblyPartViewModel.Unr) },
            { nameof(AssemblyPartViewModel.Design), nameof(AssemblyPartViewModel.Design) }
        };

        // OrderIndex 0–6 sets the default column order. Nr and ImageSrc are templated, and their
        // Width, MinWidth and MaxWidth are equal so they keep a fixed size. The other five columns
        // keep the default settings.
        GridSettings = new()
        {
            Columns = new Dictionary<string, RadzenColumnSettings>
            {
                {
                    nameof(AssemblyPartViewModel.Nr),
                    new RadzenColumnSettings<AssemblyPartViewModel>
                    {
                        Property = nameof(AssemblyPartViewModel.Nr),
                        OrderIndex = 0,
                        Visible = true,
                        Width = "3.5rem",
                        MinWidth = "3.5rem",
                        MaxWidth = "3.5rem",
                        HasTemplate = true,
                        Template = ComponentDetailTemplate
                    }
                },
                {
                    nameof(AssemblyPartViewModel.ImageSrc),
                    new RadzenColumnSettings<AssemblyPartViewModel>
                    {
                        Property = nameof(AssemblyPartViewModel.ImageSrc),
                        OrderIndex = 1,
                        Visible = true,
                        Width = "6rem",
                        MinWidth = "6rem",
                        MaxWidth = "6rem",
                        HasTemplate = true,
                        Template = ImageTemplate
                    }
                },
                {
                    nameof(AssemblyPartViewModel.Uid),
                    new RadzenColumnSettings
                    {
                        Property = nameof(AssemblyPartViewModel.Uid),
                        OrderIndex = 2,
                        Visible = true
                    }
                },
                {
                    nameof(AssemblyPartViewModel.Descript),
                    new RadzenColumnSettings
                    {
                        Property = nameof(AssemblyPartViewModel.Descript),
                        OrderIndex = 3,
                        Visible = true
                    }
                },
                {
                    nameof(AssemblyPartViewModel.Mid),
                    new RadzenColumnSettings
                    {
                        Property = nameof(AssemblyPartViewModel.Mid),
                        OrderIndex = 4,
                        Visible = true
                    }
                },
                {
                    nameof(AssemblyPartViewModel.Unr),
                    new RadzenColumnSettings
                    {
                        Property = nameof(AssemblyPartViewModel.Unr),
                        OrderIndex = 5,
                        Visible = true
                    }
                },
                {
                    nameof(AssemblyPartViewModel.Design),
                    new RadzenColumnSettings
                    {
                        Property = nameof(AssemblyPartViewModel.Design),
                        OrderIndex = 6,
                        Visible = true
                    }
                }
            }
        };

        // Read by GetColumnTitle in AddColumnParameters. The two templated columns have empty
        // headers.
        GridColumTitles = new()
        {
            { nameof(AssemblyPartViewModel.Nr), string.Empty },
            { nameof(AssemblyPartViewModel.ImageSrc), string.Empty },
            { nameof(AssemblyPartViewModel.Uid), Translations.Components_EDVNr_Text },
            { nameof(AssemblyPartViewModel.Descript), Translations.Components_Descript_Title },
            { nameof(AssemblyPartViewModel.Mid), Translations.Components_OrderNr_Text },
            { nameof(AssemblyPartViewModel.Unr), Translations.Components_ArticleNr_Text },
            { nameof(AssemblyPartViewModel.Design), Translations.Components_Design_Title }
        };
    }

    /// <summary>
    /// The Parts list is filtered and sorted by the args, the total is the filtered count, and
    /// the requested page is handed to the grid, so an empty list gives 0 items.
    /// </summary>
    protected override Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        // Filter and OrderBy are strings that System.Linq.Dynamic.Core parses. For example, with
        // 25 parts, 12 filter matches, Skip 10 and Top 10, GridTotal is 12 and GridViewModels
        // holds 2 rows.
        var query = Parts.AsQueryable();

        if (!string.IsNullOrEmpty(args.Filter))
            query = query.Where(args.Filter);

        if (!string.IsNullOrEmpty(args.OrderBy))
            query = query.OrderBy(args.OrderBy);

        // Counted after filtering and before paging, so the paging summary shows the filtered
        // total and not the size of the current page.
        GridTotal = query.Count();

        if (args.Skip.HasValue)
            query = query.Skip(args.Skip.Value);

        if (args.Top.HasValue)
            query = query.Take(args.Top.Value);

        GridViewModels = query.ToList();

        return Task.CompletedTask;
    }
}
