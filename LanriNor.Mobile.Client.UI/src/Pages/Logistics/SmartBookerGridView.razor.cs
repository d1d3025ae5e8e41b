/*
 * Shows a caller-supplied list of SmartBookerEntry items in a Radzen data grid with paging,
 * advanced filtering, multi-row selection and user-adjustable columns, and reports selection
 * changes back to the parent through a two-way bound parameter. InitializeColumns defines the
 * column settings, the field mappings and the localized titles. BuildRenderTree emits nothing
 * until the grid is initialized. OnAfterRenderAsync runs layout initialization and then settings
 * loading on the first render, then forces the render that shows the grid. BuildColumns adds plain
 * columns first and templated ones second: an image cell and a numeric editor that writes booking
 * counts straight into each entry. The grid does no data loading of its own and shows the list it
 * is given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

/// <summary>
/// The base class is typed with this class and the row type; it supplies the grid settings,
/// page-size options, layout handlers and the DataGrid reference used below.
/// </summary>
public class SmartBookerGridView : RadzenGridBaseComponent<SmartBookerGridView, SmartBookerEntry>
{
    /// <summary>
    /// Bound directly as the grid's Data, so edits made in the booking-count template change the
    /// items in this list.
    /// </summary>
    [Parameter, EditorRequired]
    public required IList<SmartBookerEntry> SmartBookerList { get; set; }

    /// <summary>
    /// Null is treated as no selection: the paging summary then shows 0 selected.
    /// </summary>
    [Parameter]
    public IList<SmartBookerEntry>? SelectedRows { get; set; }

    /// <summary>
    /// Event that is triggered when the selected rows have been changed.
    /// </summary>
    [Parameter]
    public EventCallback<IList<SmartBookerEntry>> SelectedRowsChanged { get; set; }

    /// <summary>
    /// The doubled braces become literal {0}, {1} and {2} placeholders for the grid to fill in,
    /// while the selected count is inserted when the property is read. With 3 rows selected it
    /// yields "Page {0} of {1} ({2} items) (3 selected)", so the count updates whenever
    /// BuildRenderTree runs again.
    /// </summary>
    private string PagingSummaryText => $"Page {{0}} of {{1}} ({{2}} items) ({SelectedRows?.Count ?? 0} selected)";

    /// <summary>
    /// Cell template for the image column; each entry gets an image component at a fixed height of
    /// 60px.
    /// </summary>
    private RenderFragment<SmartBookerEntry> ImageTemplate => entry => builder =>
    {
        builder.OpenComponent<AntDesign.Image>(0);
        builder.AddComponentParameter(1, "Src", entry.Image.Length > 0 ? entry.Image : string.Empty);
        builder.AddComponentParameter(2, "Height", "60px");
        builder.CloseComponent();
    };

    /// <summary>
    /// Cell template for the booking-count column: an outlined numeric editor limited to whole
    /// numbers from 1 to 99999 in steps of 1.
    /// </summary>
    private RenderFragment<SmartBookerEntry> BookingCountTemplate => entry => builder =>
    {
        builder.OpenComponent<MudNumericField<int>>(0);
        builder.AddComponentParameter(1, "Min", 1);
        builder.AddComponentParameter(2, "Max", 99999);
        builder.AddComponentParameter(3, "Step", 1);
        builder.AddComponentParameter(4, "Variant", MudBlazor.Variant.Outlined);
        builder.AddComponentParameter(5, "Margin", MudBlazor.Margin.Dense);
        builder.AddComponentParameter(6, "Style", "width:5rem");
        builder.AddComponentParameter(7, "Value", entry.BookingCount);
        // The new value is assigned to the entry passed to the template rather than to a copy, so
        // the parent sees the edited count in SmartBookerList.
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, value => entry.BookingCount = value));
        builder.CloseComponent();
    };

    /// <summary>
    /// Bound to the grid's selection. The setter stores the new selection and notifies the parent
    /// only when a handler is attached, which completes the two-way binding of SelectedRows.
    /// </summary>
    private IList<SmartBookerEntry>? SelectedRowsInternal
    {
        get => SelectedRows;
        set
        {
            SelectedRows = value;
            if (SelectedRowsChanged.HasDelegate)
                SelectedRowsChanged.InvokeAsync(value);
        }
    }

    public SmartBookerGridView()
        : base()
    {
        // Set in the constructor so the key is already in place when the layout and saved settings
        // are loaded after the first render.
        SettingKey_GridColumnOrder = "smartbooker-main-grid-state-csharp";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // This is false on the first render, so no grid is emitted; OnAfterRenderAsync then
        // initializes the layout and calls StateHasChanged so this method runs again.
        if (IsGridInitialized)
        {
            builder.OpenComponent<RadzenDataGrid<SmartBookerEntry>>(0);
            builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
            builder.AddComponentParameter(2, "Data", SmartBookerList);
            builder.AddComponentParameter(3, "AllowFiltering", true);
            builder.AddComponentParameter(4, "AllowColumnResize", true);
            builder.AddComponentParameter(5, "AllowColumnPicking", true);
            builder.AddComponentParameter(6, "AllowRowSelectOnRowClick", true);
            builder.AddComponentParameter(7, "AllowColumnReorder", true);
            builder.AddComponentParameter(8, "AllowSorting", true);
            builder.AddComponentParameter(9, "AllowPaging", true);
            builder.AddComponentParameter(10, "ColumnsPickerAllowFiltering", true);
            builder.AddComponentParameter(11, "ColumnWidth", "200px");
            builder.AddComponentParameter(12, "ShowPagingSummary", true);
            builder.AddComponentParameter(13, "PagingSummaryFormat", PagingSummaryText);
            builder.AddComponentParameter(14, "Responsive", true);
            builder.AddComponentParameter(15, "FilterPopupRenderMode", Radzen.PopupRenderMode.Initial);
            builder.AddComponentParameter(16, "FilterCaseSensitivity", Radzen.FilterCaseSensitivity.CaseInsensitive);
            builder.AddComponentParameter(17, "FilterMode", Radzen.FilterMode.Advanced);
            builder.AddComponentParameter(18, "Density", Radzen.Density.Compact);
            builder.AddComponentParameter(19, "LogicalFilterOperator", Radzen.LogicalFilterOperator.Or);
            builder.AddComponentParameter(20, "SelectionMode", Radzen.DataGridSelectionMode.Multiple);
            // The column reorder, resize and pick events go to base-class handlers, which keep the
            // layout state for this grid.
            builder.AddComponentParameter(21, "ColumnReordered", EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<SmartBookerEntry>>(this, OnGridColumnReorderedAsync));
            builder.AddComponentParameter(22, "ColumnResized", EventCallback.Factory.Create<DataGridColumnResizedEventArgs<SmartBookerEntry>>(this, OnDataGridColumnResizedAsync));
            builder.AddComponentParameter(23, "PickedColumnsChanged", EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<SmartBookerEntry>>(this, OnDataGridPickedColumnsChanged));
            builder.AddComponentParameter(24, "PageSizeOptions", GridPageSizeOptions);
            // The page size starts at 25 rows; the user can switch among the base-class page-size
            // options.
            builder.AddComponentParameter(25, "PageSize", 25);
            builder.AddComponentParameter(26, "Value", SelectedRowsInternal);
            // Selection changes from the grid go through SelectedRowsInternal, so the parent
            // callback fires on every change.
            builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<IList<SmartBookerEntry>>(this, value => SelectedRowsInternal = value));
            // The method group is cast to RenderFragment so the builder receives it as the Columns
            // child content.
            builder.AddComponentParameter(28, "Columns", (RenderFragment)BuildColumns);
            // Keeps the rendered grid instance in DataGrid for the base class to use after
            // rendering.
            builder.AddComponentReferenceCapture(29, value => DataGrid = (RadzenDataGrid<SmartBookerEntry>)value);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Render order here does not set the displayed order; each column receives its OrderIndex
    /// parameter for that.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        // Only columns without a template are added here; the templated ones are added by the
        // second loop, which also passes a Template parameter.
        foreach (var column in GridSettings.Columns.Values.Where(s => !s.HasTemplate))
        {
            builder.OpenComponent<RadzenDataGridColumn<SmartBookerEntry>>(0);
            AddColumnParameters(builder, column);
            // Keying by property name lets Blazor match each column component across renders when
            // columns are reordered, hidden or shown, instead of matching them by position.
            builder.SetKey(column.Property);
            builder.CloseComponent();
        }

        foreach (var settings in RadzenGridSettingsExtensions.FindTemplatedColumns<SmartBookerEntry>(GridSettings.Columns.Values))
        {
            // Sequence 1 keeps these components apart from those of the first loop (sequence 0)
            // when Blazor diffs the render tree. The parameter sequences 2 to 16 come from
            // AddColumnParameters, and 17 follows them.
            builder.OpenComponent<RadzenDataGridColumn<SmartBookerEntry>>(1);
            AddColumnParameters(builder, settings);
            // Wraps the column's stored template in a new fragment for each row. Each foreach
            // iteration has its own settings variable, so every lambda uses its own column's
            // template.
            builder.AddComponentParameter(17, "Template", (RenderFragment<SmartBookerEntry>)(data => templateBuilder => templateBuilder.AddContent(0, settings.Template(data))));
            builder.SetKey(settings.Property);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Shared by both loops in BuildColumns, which is why the sequence numbers start at 2: they
    /// follow the sequence of the opened column component.
    /// </summary>
    private void AddColumnParameters(RenderTreeBuilder builder, RadzenColumnSettings column)
    {
        builder.AddComponentParameter(2, "UniqueID", column.UniqueID);
        builder.AddComponentParameter(3, "Property", column.Property);
        builder.AddComponentParameter(4, "Sortable", column.Sortable);
        builder.AddComponentParameter(5, "Filterable", column.Filterable);
        // The header text is looked up by property name rather than taken from the settings
        // object, so it comes from the titles filled in InitializeColumns.
        builder.AddComponentParameter(6, "Title", GetColumnTitle(column.Property));
        builder.AddComponentParameter(7, "TextAlign", column.TextAlign);
        builder.AddComponentParameter(8, "OrderIndex", (int?)column.OrderIndex);
        builder.AddComponentParameter(9, "Visible", column.Visible);
        builder.AddComponentParameter(10, "MinWidth", column.MinWidth);
        builder.AddComponentParameter(11, "Width", column.Width);
        builder.AddComponentParameter(12, "MaxWidth", column.MaxWidth);
        builder.AddComponentParameter(13, "Reorderable", column.Reorderable);
        builder.AddComponentParameter(14, "Pickable", column.Pickable);
        builder.AddComponentParameter(15, "Frozen", column.Frozen);
        builder.AddComponentParameter(16, "SortOrder", (SortOrder?)column.SortOrder);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // The settings load is chained on the result of layout initialization, and the pair
            // runs inside the loading-state wrapper.
            var loadingResult = await LoadingState.DoExecuteAsync(async () =>
                await (await InitializeGridLayoutAsync())
                      .ThenAsync(async _ => await LoadMySettingsAsync())
            );

            // A success needs no action; on failure, only the first error's description is logged.
            loadingResult.SwitchFirst(
                result => { },
                error => LogError($"An error occurred while initializing the SmartBooker grid: {error.Description}")
            );

            // Without this call the grid would stay hidden, because finishing OnAfterRenderAsync
            // does not trigger another render in Blazor.
            StateHasChanged();
        }
    }

    protected override void InitializeColumns()
    {
        // Every grid field maps to a property of the same name.
        GridFieldNameODataMappings = new()
        {
            [nameof(SmartBookerEntry.Image)] = nameof(SmartBookerEntry.Image),
            [nameof(SmartBookerEntry.ArticleNr)] = nameof(SmartBookerEntry.ArticleNr),
            [nameof(SmartBookerEntry.EDVNr)] = nameof(SmartBookerEntry.EDVNr),
            [nameof(SmartBookerEntry.BookingCount)] = nameof(SmartBookerEntry.BookingCount),
            [nameof(SmartBookerEntry.Available)] = nameof(SmartBookerEntry.Available),
            [nameof(SmartBookerEntry.Stored)] = nameof(SmartBookerEntry.Stored),
            [nameof(SmartBookerEntry.Min)] = nameof(SmartBookerEntry.Min),
            [nameof(SmartBookerEntry.BookingType)] = nameof(SmartBookerEntry.BookingType),
            [nameof(SmartBookerEntry.Assemblies)] = nameof(SmartBookerEntry.Assemblies),
            [nameof(SmartBookerEntry.ToolLists)] = nameof(SmartBookerEntry.ToolLists),
            [nameof(SmartBookerEntry.Name)] = nameof(SmartBookerEntry.Name),
            [nameof(SmartBookerEntry.StorageLocation)] = nameof(SmartBookerEntry.StorageLocation),
        };

        // Image and BookingCount are the two entries with HasTemplate set, so BuildColumns adds
        // them through the templated path. Image is also the only column that is fixed against
        // sorting, filtering, reordering and picking. OrderIndex runs from 0 to 11 in the same
        // order as the dictionary.
        GridSettings = new RadzenGridSettings()
        {
            Columns = new()
            {
                [nameof(SmartBookerEntry.Image)] = new RadzenColumnSettings<SmartBookerEntry>()
                {
                    Property = nameof(SmartBookerEntry.Image),
                    OrderIndex = 0,
                    Visible = true,
                    HasTemplate = true,
                    Template = ImageTemplate,
                    Width = "5rem",
                    Sortable = false,
                    Filterable = false,
                    Reorderable = false,
                    Pickable = false,
                },
                [nameof(SmartBookerEntry.ArticleNr)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.ArticleNr),
                    OrderIndex = 1,
                    Visible = true,
                },
                [nameof(SmartBookerEntry.EDVNr)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.EDVNr),
                    OrderIndex = 2,
                    Visible = true,
                },
                [nameof(SmartBookerEntry.BookingCount)] = new RadzenColumnSettings<SmartBookerEntry>()
                {
                    Property = nameof(SmartBookerEntry.BookingCount),
                    OrderIndex = 3,
                    Visible = true,
                    HasTemplate = true,
                    Template = BookingCountTemplate,
                    Width = "7rem",
                    Filterable = false,
                },
                [nameof(SmartBookerEntry.Available)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.Available),
                    OrderIndex = 4,
                    Visible = true,
                    Width = "5rem",
                },
                [nameof(SmartBookerEntry.Stored)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.Stored),
                    OrderIndex = 5,
                    Visible = true,
                    Width = "5rem",
                },
                [nameof(SmartBookerEntry.Min)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.Min),
                    OrderIndex = 6,
                    Visible = true,
                    Width = "4rem",
                },
                [nameof(SmartBookerEntry.BookingType)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.BookingType),
                    OrderIndex = 7,
                    Visible = true,
                },
                [nameof(SmartBookerEntry.Assemblies)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.Assemblies),
                    OrderIndex = 8,
                    Visible = true,
                },
                [nameof(SmartBookerEntry.ToolLists)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.ToolLists),
                    OrderIndex = 9,
                    Visible = true,
                },
                [nameof(SmartBookerEntry.Name)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.Name),
                    OrderIndex = 10,
                    Visible = true,
                },
                [nameof(SmartBookerEntry.StorageLocation)] = new RadzenColumnSettings
                {

                    Property = nameof(SmartBookerEntry.StorageLocation),
                    OrderIndex = 11,
                    Visible = true,
                },
            },
        };

        // The image column gets no header text; each other column takes its title from the
        // localized resources.
        GridColumTitles = new()
        {
            [nameof(SmartBookerEntry.Image)] = string.Empty,
            [nameof(SmartBookerEntry.ArticleNr)] = Translations.SmartBooker_ItemNo_Title,
            [nameof(SmartBookerEntry.EDVNr)] = Translations.SmartBooker_AdminNo_Title,
            [nameof(SmartBookerEntry.BookingCount)] = Translations.SmartBooker_BookingAmount_Title,
            [nameof(SmartBookerEntry.Available)] = Translations.SmartBooker_Available_Title,
            [nameof(SmartBookerEntry.Stored)] = Translations.SmartBooker_Stock_Title,
            [nameof(SmartBookerEntry.Min)] = Translations.SmartBooker_Min_Title,
            [nameof(SmartBookerEntry.BookingType)] = Translations.SmartBooker_BookingType_Title,
            [nameof(SmartBookerEntry.Assemblies)] = Translations.SmartBooker_ToolAssemblies_Title,
            [nameof(SmartBookerEntry.ToolLists)] = Translations.SmartBooker_ToolLists_Title,
            [nameof(SmartBookerEntry.Name)] = Translations.SmartBooker_Description_Title,
            [nameof(SmartBookerEntry.StorageLocation)] = Translations.SmartBooker_StoragePlace_Title,
        };
    }

    /// <summary>
    /// Data comes only from the SmartBookerList parameter, so the load-data hook completes at once
    /// without fetching anything.
    /// </summary>
    protected override Task OnGridLoadDataAsync(LoadDataArgs args) => Task.CompletedTask;

    // The booking page adds and removes entries in place; each render shows the list as it stands.
    protected override void OnParametersSet() => Reload();
}
