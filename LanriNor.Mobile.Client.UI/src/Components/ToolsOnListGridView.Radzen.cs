/*
 * Shows the tool assemblies passed in through Tools as a Radzen data grid with filtering, sorting,
 * paging, column picking, resizing and reordering, plus templated cells for assembly detail,
 * drawing preview, a number link and a status badge. Nothing is drawn until the grid is
 * initialized: the first render runs layout initialization and settings loading, then asks for a
 * re-render. A change to Tools sets a flag in OnParametersSet that the next render consumes by
 * calling Reload on the captured grid. Every page, sort or filter request from the grid is
 * answered by OnGridLoadDataAsync, which queries Tools in memory. InitializeColumns supplies the
 * column settings, OData field names and header titles that BuildRenderTree reads.
 */
namespace LanriNor.Mobile.Client.UI.Components;

using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Models;
using Models.Toollists;
using Pages.Tools;
using System.Security.Claims;
using System.Linq.Dynamic.Core;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Pages;


public class ToolsOnListGridView : RadzenGridBaseComponent<ToolsOnListGridView, ToolsOnListViewModel>
{
    /// <summary>
    /// Hash recorded for Tools and passed by reference to HasParameterChanged so that call can
    /// compare against it and update it.
    /// </summary>
    private int _toolsHashCode;
    /// <summary>
    /// Pending-reload flag set in OnParametersSet and cleared in OnAfterRenderAsync just before the
    /// grid is reloaded.
    /// </summary>
    private bool _needGridReload;

    /// <summary>
    /// Full row set the grid pages over; OnGridLoadDataAsync reads it on each data request rather
    /// than copying it.
    /// </summary>
    [Parameter, EditorRequired]
    public required IReadOnlyList<ToolsOnListViewModel> Tools { get; set; }

    /// <summary>
    /// Radzen fills the placeholders with the current page, the page count and the item count
    /// (Count).
    /// </summary>
    private string PagingSummaryText => "Page {0} of {1} ({2} items)";

    /// <summary>
    /// Cell for the detail column: an AssemblyDetail component given the row's Nr.
    /// </summary>
    private RenderFragment<ToolsOnListViewModel> AssemblyDetailTemplate => model => __builder =>
    {
        __builder.OpenComponent<AssemblyDetail>(64);
        __builder.AddComponentParameter(65, "Nr", model.Nr);
        __builder.CloseComponent();
    };

    private RenderFragment<ToolsOnListViewModel> ImageTemplate => model => __builder =>
    {
        // Preview lets the user open the thumbnail at a larger size.
        __builder.OpenComponent<AntDesign.Image>(66);
        __builder.AddComponentParameter(67, "Preview", true);
        // A null drawing becomes an empty Src.
        __builder.AddComponentParameter(68, "Src", string.IsNullOrEmpty(model.Drawing) ? string.Empty : model.Drawing);
        // Viewport-relative width, shown inside a column fixed at 6rem.
        __builder.AddComponentParameter(69, "Width", "5vw");
        __builder.CloseComponent();
    };

    private RenderFragment<ToolsOnListViewModel> NrLinkTemplate => model => __builder =>
    {
        __builder.OpenElement(70, "a");
        // Relative link to the assembly page for this Nr, opened in a new browsing context because
        // of target _blank.
        __builder.AddAttribute(71, "href", "toolassemblies/" + model.Nr.ToString());
        __builder.AddAttribute(72, "target", "_blank");
        __builder.AddContent(73, model.Nr);
        __builder.CloseElement();
    };

    public ToolsOnListGridView() : base()
    {
        // Assigned in the constructor so the key is set before any render or settings load runs.
        SettingKey_GridColumnOrder = "tools-on-list-grid-state-csharp";
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The first-render branch of OnAfterRenderAsync initializes the layout and then calls
        // StateHasChanged, so this method runs again and the grid is drawn then.
        if (!IsGridInitialized)
        {
            return;
        }

        __builder.OpenComponent<Radzen.Blazor.RadzenDataGrid<ToolsOnListViewModel>>(0);
        // The grid's height follows ParentHeight in pixels.
        __builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
        // With LoadData set, the grid shows only Data and Count and asks OnGridLoadDataAsync for
        // each page, sort or filter change.
        __builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<Radzen.LoadDataArgs>(this, OnGridLoadDataAsync));
        __builder.AddComponentParameter(3, "Data", GridViewModels);
        __builder.AddComponentParameter(4, "Count", GridTotal);
        __builder.AddComponentParameter(5, "AllowFiltering", true);
        __builder.AddComponentParameter(6, "AllowColumnResize", true);
        __builder.AddComponentParameter(7, "AllowColumnPicking", true);
        __builder.AddComponentParameter(8, "AllowColumnReorder", true);
        __builder.AddComponentParameter(9, "AllowRowSelectOnRowClick", true);
        __builder.AddComponentParameter(10, "AllowSorting", true);
        __builder.AddComponentParameter(11, "AllowPaging", true);
        __builder.AddComponentParameter(12, "ColumnsPickerAllowFiltering", true);
        __builder.AddComponentParameter(13, "ColumnWidth", "150px");
        __builder.AddComponentParameter(14, "ShowPagingSummary", true);
        __builder.AddComponentParameter(15, "PagingSummaryFormat", PagingSummaryText);
        __builder.AddComponentParameter(16, "Responsive", true);
        __builder.AddComponentParameter(17, "FilterPopupRenderMode", Radzen.PopupRenderMode.Initial);
        __builder.AddComponentParameter(18, "FilterCaseSensitivity", Radzen.FilterCaseSensitivity.CaseInsensitive);
        __builder.AddComponentParameter(19, "FilterMode", Radzen.FilterMode.Advanced);
        __builder.AddComponentParameter(20, "Density", Radzen.Density.Compact);
        // Filters on different columns are combined with OR, so a row matching any active column
        // filter is kept.
        __builder.AddComponentParameter(21, "LogicalFilterOperator", Radzen.LogicalFilterOperator.Or);
        __builder.AddComponentParameter(22, "SelectionMode", Radzen.DataGridSelectionMode.Single);
        // Reorder, resize and column-picking events go to handlers the base class supplies.
        __builder.AddComponentParameter(23, "ColumnReordered", EventCallback.Factory.Create<Radzen.DataGridColumnReorderedEventArgs<ToolsOnListViewModel>>(this, OnGridColumnReorderedAsync));
        __builder.AddComponentParameter(24, "ColumnResized", EventCallback.Factory.Create<Radzen.DataGridColumnResizedEventArgs<ToolsOnListViewModel>>(this, OnDataGridColumnResizedAsync));
        __builder.AddComponentParameter(25, "PickedColumnsChanged", EventCallback.Factory.Create<Radzen.DataGridPickedColumnsChangedEventArgs<ToolsOnListViewModel>>(this, OnDataGridPickedColumnsChanged));
        __builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
        // Starts at 10 rows per page; the user can switch among GridPageSizeOptions.
        __builder.AddComponentParameter(27, "PageSize", 10);
        __builder.AddAttribute(28, "Columns", (RenderFragment)(columnsBuilder =>
        {
            // Plain columns are emitted first and templated ones second; the on-screen order still
            // follows OrderIndex, not this loop order.
            foreach (RadzenColumnSettings column in GridSettings.Columns.Values.Where(e => !e.HasTemplate))
            {
                columnsBuilder.OpenComponent<Radzen.Blazor.RadzenDataGridColumn<ToolsOnListViewModel>>(29);
                columnsBuilder.AddComponentParameter(30, "UniqueID", column.UniqueID);
                columnsBuilder.AddComponentParameter(31, "Property", column.Property);
                columnsBuilder.AddComponentParameter(32, "Sortable", column.Sortable);
                columnsBuilder.AddComponentParameter(33, "Filterable", column.Filterable);
                columnsBuilder.AddComponentParameter(34, "Title", GetColumnTitle(column.Property));
                columnsBuilder.AddComponentParameter(35, "TextAlign", column.TextAlign);
                columnsBuilder.AddComponentParameter(36, "OrderIndex", column.OrderIndex);
                columnsBuilder.AddComponentParameter(37, "Visible", column.Visible);
                columnsBuilder.AddComponentParameter(38, "MinWidth", column.MinWidth);
                columnsBuilder.AddComponentParameter(39, "Width", column.Width);
                columnsBuilder.AddComponentParameter(40, "MaxWidth", column.MaxWidth);
                columnsBuilder.AddComponentParameter(41, "Reorderable", column.Reorderable);
                columnsBuilder.AddComponentParameter(42, "Pickable", column.Pickable);
                columnsBuilder.AddComponentParameter(43, "Frozen", column.Frozen);
                columnsBuilder.AddComponentParameter(44, "SortOrder", column.SortOrder);
                // Keying by Property keeps each column component bound to its own settings when
                // columns are hidden or reordered; the names come from dictionary keys, so no key
                // repeats.
                columnsBuilder.SetKey(column.Property);
                columnsBuilder.CloseComponent();
            }

            foreach (RadzenColumnSettings<ToolsOnListViewModel> settings in GridSettings.Columns.Values.FindTemplatedColumns<ToolsOnListViewModel>())
            {
                columnsBuilder.OpenComponent<Radzen.Blazor.RadzenDataGridColumn<ToolsOnListViewModel>>(45);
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
                // Each row's data is passed to this column's Template; the foreach variable is new
                // per iteration, so each column keeps its own template.
                columnsBuilder.AddAttribute(61, "Template", (RenderFragment<ToolsOnListViewModel>)(data => templateBuilder =>
                {
                    templateBuilder.AddContent(62, settings.Template(data));
                }));
                columnsBuilder.SetKey(settings.Property);
                columnsBuilder.CloseComponent();
            }
        }));
        // Stores the grid instance so OnAfterRenderAsync can call Reload on it later.
        __builder.AddComponentReferenceCapture(63, value =>
        {
            DataGrid = (Radzen.Blazor.RadzenDataGrid<ToolsOnListViewModel>)value;
        });
        __builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // The OR keeps a reload that is still pending from an earlier parameter set instead of
        // losing it.
        _needGridReload = HasParameterChanged(ref _toolsHashCode, Tools) || _needGridReload;

        // Before initialization there is no grid to reload, and its first data request reads the
        // current Tools anyway, so the flag is dropped.
        if (_needGridReload && !IsGridInitialized)
        {
            _needGridReload = false;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // ErrorOr chaining runs LoadMySettingsAsync only if layout initialization succeeded, and
        // SwitchFirst logs only the first error's description.
        if (firstRender)
        {
            (await LoadingState.DoExecuteAsync(async () =>
                await (await InitializeGridLayoutAsync())
                .ThenAsync(async _ => await LoadMySettingsAsync())))
                .SwitchFirst(
                    _ => { },
                    error => LogError("An error occurred while initializing the tools-on-list grid: " + error.Description));
            // Runs whether or not initialization failed, so BuildRenderTree re-checks
            // IsGridInitialized.
            StateHasChanged();
        }
        else if (_needGridReload)
        {
            // Cleared before Reload so a render caused by the reload does not start another one.
            _needGridReload = false;
            // Reload makes the grid request data again through LoadData; if no grid reference was
            // captured, nothing happens.
            DataGrid?.Reload();
        }
    }

    protected override void InitializeColumns()
    {
        // Maps view-model property names to OData field names; every entry here maps a name to
        // itself.
        GridFieldNameODataMappings = new()
        {
            { nameof(ToolsOnListViewModel.Nr), "Nr" },
            { nameof(ToolsOnListViewModel.Drawing), "Drawing" },
            { nameof(ToolsOnListViewModel.OldName), "OldName" },
            { nameof(ToolsOnListViewModel.Descript), "Descript" },
            { nameof(ToolsOnListViewModel.Design), "Design" },
            { nameof(ToolsOnListViewModel.Status), "Status" }
        };

        // Columns are keyed by the same name as their Property. AssemblyDetail, Drawing, Nr and
        // Status set HasTemplate and use the templated loop; OldName, Descript and Design are
        // plain bound columns.
        GridSettings = new RadzenGridSettings
        {
            Columns = new()
            {
                { nameof(AssemblyDetail),
                    new RadzenColumnSettings<ToolsOnListViewModel>
                    {
                        Property = nameof(AssemblyDetail),
                        OrderIndex = 0,
                        Visible = true,
                        Width = "4rem",
                        MinWidth = "4rem",
                        MaxWidth = "4rem",
                        Sortable = false,
                        Filterable = false,
                        Reorderable = false,
                        Pickable = false,
                        HasTemplate = true,
                        Template = AssemblyDetailTemplate
                    }
                },
                { nameof(ToolsOnListViewModel.Drawing),
                    new RadzenColumnSettings<ToolsOnListViewModel>
                    {
                        Property = nameof(ToolsOnListViewModel.Drawing),
                        OrderIndex = 1,
                        Visible = true,
                        Width = "6rem",
                        MinWidth = "6rem",
                        MaxWidth = "6rem",
                        Sortable = false,
                        Filterable = false,
                        HasTemplate = true,
                        Template = ImageTemplate
                    }
                },
                { nameof(ToolsOnListViewModel.Nr),
                    new RadzenColumnSettings<ToolsOnListViewModel>
                    {
                        Property = nameof(ToolsOnListViewModel.Nr),
                        OrderIndex = 2,
                        Visible = true,
                        Width = "5rem",
                        HasTemplate = true,
                        Template = NrLinkTemplate
                    }
                },
                { nameof(ToolsOnListViewModel.OldName),
                    new RadzenColumnSettings
                    {
                        Property = nameof(ToolsOnListViewModel.OldName),
                        OrderIndex = 3,
                        Visible = true
                    }
                },
                { nameof(ToolsOnListViewModel.Descript),
                    new RadzenColumnSettings
                    {
                        Property = nameof(ToolsOnListViewModel.Descript),
                        OrderIndex = 4,
                        Visible = true
                    }
                },
                { nameof(ToolsOnListViewModel.Design),
                    new RadzenColumnSettings
                    {
                        Property = nameof(ToolsOnListViewModel.Design),
                        OrderIndex = 5,
                        Visible = true
                    }
                },
                { nameof(ToolsOnListViewModel.Status),
                    new RadzenColumnSettings<ToolsOnListViewModel>
                    {
                        Property = nameof(ToolsOnListViewModel.Status),
                        OrderIndex = 6,
                        MinWidth = "100px",
                        Width = "100px",
                        MaxWidth = "100px",
                        HasTemplate = true,
                        Visible = true,
                        Template = item => __builder =>
                        {
                            // Centered status cell whose tooltip is the status label, with a
                            // styled badge showing the status letter; all three come from
                            // WtStatusHelper.
                            __builder.OpenElement(74, "div");
                            __builder.AddAttribute(75, "style", "display:flex;align-items:center;justify-content:center;");
                            __builder.AddAttribute(76, "title", WtStatusHelper.GetStatusLabel(item.Status));
                            __builder.OpenElement(77, "span");
                            __builder.AddAttribute(78, "style", WtStatusHelper.GetStatusBadgeStyle(item.Status));
                            __builder.AddContent(79, WtStatusHelper.GetStatusLetter(item.Status));
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(80, "\n");
                        }
                    }
                }
            }
        };

        // Header titles looked up by Property through GetColumnTitle; the detail and drawing
        // columns get blank headers.
        GridColumTitles = new()
        {
            { nameof(AssemblyDetail), string.Empty },
            { nameof(ToolsOnListViewModel.Drawing), string.Empty },
            { nameof(ToolsOnListViewModel.Nr), Translations.Duplicates_ToolNr_Title },
            { nameof(ToolsOnListViewModel.OldName), Translations.ToolAssemblies_AltCode_Title },
            { nameof(ToolsOnListViewModel.Descript), Translations.ToolAssemblies_Descript_Title },
            { nameof(ToolsOnListViewModel.Design), Translations.ToolAssemblies_Design_Title },
            { nameof(ToolsOnListViewModel.Status), Translations.Jobs_Status_Title }
        };
    }

    protected override Task OnGridLoadDataAsync(Radzen.LoadDataArgs args)
    {
        // The grid receives the filtered, sorted page of the Tools list, and the count equals the
        // filtered length. For example, 37 tools with page size 10 give the summary "Page 1 of 4
        // (37 items)".
        var query = Tools.AsQueryable();
        // Radzen passes the filter as a dynamic LINQ expression string, which
        // System.Linq.Dynamic.Core parses.
        if (!string.IsNullOrEmpty(args.Filter))
        {
            query = query.Where(args.Filter);
        }
        if (!string.IsNullOrEmpty(args.OrderBy))
        {
            // Applies the grid's sort string, for example "Nr desc", through dynamic LINQ.
            query = query.OrderBy(args.OrderBy);
        }
        // Counted after filtering but before paging, so the paging summary and page count reflect
        // filtered rows.
        GridTotal = query.Count();
        // Skip defaults to 0, and a missing Top takes every filtered row. With 37 rows, Skip 30
        // and Top 10 return the last 7.
        GridViewModels = query.AsEnumerable().Skip(args.Skip ?? 0).Take(args.Top ?? GridTotal).ToList();

        // All work is synchronous over the in-memory list, so an already completed task is
        // returned.
        return Task.CompletedTask;
    }
}
