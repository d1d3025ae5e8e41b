/*
 * Shows logistics transactions in a paged, sortable and filterable Radzen data grid and fills it
 * from the logistics API. On first render it initializes the grid layout and then loads saved
 * settings, logs the first error if either step fails, and re-renders. InitializeColumns builds
 * three lookups keyed by view-model property name: the OData field paths, the column settings that
 * drive rendering, and the column titles. Each LoadData event from the grid becomes an OData
 * request, which defaults to the newest start date first. LoadTransactionsAsync then fetches
 * cost-center captions and actions and turns each action into a grid row.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Action = LanriNor.Mobile.Shared.Domain.Entities.Data.Action;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

/// <summary>
/// Grid state used here, such as GridViewModels, GridTotal, GridSettings, DataGrid and
/// IsGridInitialized, comes from the base component; this class supplies the column definitions,
/// the rendering and the data loading.
/// </summary>
public class TransactionsDataGrid : RadzenGridBaseComponent<TransactionsDataGrid, TransactionsViewModel>
{
    [Inject]
    private ILogisticsApi LogisticsApi { get; set; } = default!;

    /// <summary>
    /// Radzen fills the placeholders with the current page, the page count and the total item count
    /// (the grid's Count, set from GridTotal).
    /// </summary>
    private string PagingSummaryText => "Page {0} of {1} ({2} items)";

    public TransactionsDataGrid()
    {
        // Set in the constructor, so the key is in place before any lifecycle method of the base
        // component runs.
        SettingKey_GridColumnOrder = "transactions-grid-state-csharp";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Nothing is rendered until the grid reports itself initialized; the StateHasChanged call
        // at the end of first-render setup triggers the render that can show it.
        if (IsGridInitialized)
        {
            // The sequence numbers are fixed constants so Blazor's diffing can match frames
            // between renders; they must stay unique and unchanged within this method.
            builder.OpenComponent<RadzenDataGrid<TransactionsViewModel>>(0);
            builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
            // The grid calls OnGridLoadDataAsync on every paging, sorting or filtering change, and
            // Data and Count then show the page and total that call stored.
            builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<LoadDataArgs>(this, OnGridLoadDataAsync));
            builder.AddComponentParameter(3, "Data", GridViewModels);
            builder.AddComponentParameter(4, "Count", GridTotal);
            builder.AddComponentParameter(5, "AllowFiltering", true);
            builder.AddComponentParameter(6, "AllowColumnResize", true);
            builder.AddComponentParameter(7, "AllowColumnPicking", true);
            builder.AddComponentParameter(8, "AllowRowSelectOnRowClick", true);
            builder.AddComponentParameter(9, "AllowColumnReorder", true);
            builder.AddComponentParameter(10, "AllowSorting", true);
            builder.AddComponentParameter(11, "AllowPaging", true);
            builder.AddComponentParameter(12, "ColumnsPickerAllowFiltering", true);
            builder.AddComponentParameter(13, "ColumnWidth", "200px");
            builder.AddComponentParameter(14, "ShowPagingSummary", true);
            builder.AddComponentParameter(15, "PagingSummaryFormat", PagingSummaryText);
            builder.AddComponentParameter(16, "Responsive", true);
            builder.AddComponentParameter(17, "FilterPopupRenderMode", PopupRenderMode.Initial);
            builder.AddComponentParameter(18, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
            builder.AddComponentParameter(19, "FilterMode", FilterMode.Advanced);
            builder.AddComponentParameter(20, "Density", Density.Compact);
            // With Or, a row is kept when any one column filter matches, not only when all of them
            // match.
            builder.AddComponentParameter(21, "LogicalFilterOperator", LogicalFilterOperator.Or);
            builder.AddComponentParameter(22, "SelectionMode", DataGridSelectionMode.Single);
            // Reorder, resize and column-picking events go to handlers inherited from the base
            // component.
            builder.AddComponentParameter(23, "ColumnReordered",
                EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<TransactionsViewModel>>(this, OnGridColumnReorderedAsync));
            builder.AddComponentParameter(24, "ColumnResized",
                EventCallback.Factory.Create<DataGridColumnResizedEventArgs<TransactionsViewModel>>(this, OnDataGridColumnResizedAsync));
            builder.AddComponentParameter(25, "PickedColumnsChanged",
                EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<TransactionsViewModel>>(this, OnDataGridPickedColumnsChanged));
            builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
            // Opens at 25 rows per page; the user can switch among GridPageSizeOptions.
            builder.AddComponentParameter(27, "PageSize", 25);
            builder.AddAttribute(28, "Columns", (RenderFragment)(columnsBuilder =>
            {
                // Columns flagged with a template are skipped by this loop; every iteration reuses
                // the same sequence numbers, and SetKey below keeps the repeated columns apart.
                foreach (var column in GridSettings.Columns.Values.Where(settings => !settings.HasTemplate))
                {
                    columnsBuilder.OpenComponent<RadzenDataGridColumn<TransactionsViewModel>>(29);
                    columnsBuilder.AddComponentParameter(30, "UniqueID", column.UniqueID);
                    columnsBuilder.AddComponentParameter(31, "Property", column.Property);
                    columnsBuilder.AddComponentParameter(32, "Sortable", column.Sortable);
                    columnsBuilder.AddComponentParameter(33, "Filterable", column.Filterable);
                    // Titles are looked up by property name in GridColumTitles, filled in
                    // InitializeColumns.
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
                    // Keying by Property lets Blazor keep each column component tied to its
                    // property when columns are reordered, instead of pairing them by position.
                    columnsBuilder.SetKey(column.Property);
                    columnsBuilder.CloseComponent();
                }
            }));
            // Keeps a reference to the rendered grid in DataGrid each time the component is
            // rendered.
            builder.AddComponentReferenceCapture(45, value => DataGrid = (RadzenDataGrid<TransactionsViewModel>)value);
            builder.CloseComponent();
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // ThenAsync runs LoadMySettingsAsync only when the layout step succeeded, so a layout
            // error reaches the result without the settings being loaded.
            var result = await LoadingState.DoExecuteAsync(async () =>
            {
                var layoutResult = await InitializeGridLayoutAsync();

                return await layoutResult.ThenAsync(async _ => await LoadMySettingsAsync());
            });

            // Only the first error is logged; on success nothing else is done.
            result.SwitchFirst(
                (Success _) => { },
                error => LogError($"An error occured while initializing the transactions grid: {error.Description}"));

            // OnAfterRenderAsync does not re-render by itself, so without this call the grid would
            // stay hidden until some other state change.
            StateHasChanged();
        }
    }

    protected override void InitializeColumns()
    {
        // These paths are what sorting and filtering are sent to the server as; for example,
        // sorting by ItemNo orders by Part/Unr inside the expanded part. From and To have no entry
        // because they are built on the client from cost-center captions, which is also why those
        // columns are neither sortable nor filterable.
        GridFieldNameODataMappings = new()
        {
            { nameof(TransactionsViewModel.Nr), "Nr" },
            { nameof(TransactionsViewModel.Details), "Text" },
            { nameof(TransactionsViewModel.Amount), "Value" },
            { nameof(TransactionsViewModel.Price), "Price" },
            { nameof(TransactionsViewModel.ItemNo), "Part/Unr" },
            { nameof(TransactionsViewModel.AdminNo), "Part/Uid" },
            { nameof(TransactionsViewModel.ProductCode), "Mid" },
            { nameof(TransactionsViewModel.Description), "Part/Descript" },
            { nameof(TransactionsViewModel.UserName), "UserName" },
            { nameof(TransactionsViewModel.DateStart), "DateStart" }
        };

        // Keys match each Property, and OrderIndex 0 to 11 sets the default column order;
        // DateStart is hidden but carries the default descending sort.
        GridSettings = new()
        {
            Columns = new Dictionary<string, RadzenColumnSettings>
            {
                { nameof(TransactionsViewModel.Nr), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.Nr),
                    OrderIndex = 0,
                    Visible = true,
                    Width = "3.5rem",
                    MinWidth = "2rem"
                }},
                { nameof(TransactionsViewModel.From), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.From),
                    OrderIndex = 1,
                    Visible = true,
                    Sortable = false,
                    Filterable = false
                }},
                { nameof(TransactionsViewModel.To), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.To),
                    OrderIndex = 2,
                    Visible = true,
                    Sortable = false,
                    Filterable = false
                }},
                { nameof(TransactionsViewModel.Details), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.Details),
                    OrderIndex = 3,
                    Visible = true
                }},
                { nameof(TransactionsViewModel.Amount), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.Amount),
                    OrderIndex = 4,
                    Visible = true,
                    Width = "5rem"
                }},
                { nameof(TransactionsViewModel.Price), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.Price),
                    OrderIndex = 5,
                    Visible = true,
                    Width = "5rem"
                }},
                { nameof(TransactionsViewModel.ItemNo), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.ItemNo),
                    OrderIndex = 6,
                    Visible = true
                }},
                { nameof(TransactionsViewModel.AdminNo), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.AdminNo),
                    OrderIndex = 7,
                    Visible = true
                }},
                { nameof(TransactionsViewModel.ProductCode), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.ProductCode),
                    OrderIndex = 8,
                    Visible = true
                }},
                { nameof(TransactionsViewModel.Description), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.Description),
                    OrderIndex = 9,
                    Visible = true
                }},
                { nameof(TransactionsViewModel.UserName), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.UserName),
                    OrderIndex = 10,
                    Visible = true
                }},
                { nameof(TransactionsViewModel.DateStart), new RadzenColumnSettings
                {
                    Property = nameof(TransactionsViewModel.DateStart),
                    OrderIndex = 11,
                    Visible = false,
                    SortOrder = Radzen.SortOrder.Descending
                }}
            }
        };

        // Most titles come from Translations; Nr uses "#" and DateStart uses "Date" as fixed text.
        GridColumTitles = new Dictionary<string, string>
        {
            { nameof(TransactionsViewModel.Nr), "#" },
            { nameof(TransactionsViewModel.From), Translations.Transactions_From_Title },
            { nameof(TransactionsViewModel.To), Translations.Transactions_To_Title },
            { nameof(TransactionsViewModel.Details), Translations.Transactions_Details_Title },
            { nameof(TransactionsViewModel.Amount), Translations.Transactions_Amount_Title },
            { nameof(TransactionsViewModel.Price), Translations.Transactions_Price_Title },
            { nameof(TransactionsViewModel.ItemNo), Translations.Transactions_ItemNo_Title },
            { nameof(TransactionsViewModel.AdminNo), Translations.Transactions_AdminNo_Title },
            { nameof(TransactionsViewModel.ProductCode), Translations.Transactions_ProductCode_Title },
            { nameof(TransactionsViewModel.Description), Translations.Transactions_Description_Title },
            { nameof(TransactionsViewModel.UserName), Translations.Transactions_UserName_Title },
            { nameof(TransactionsViewModel.DateStart), "Date" }
        };
    }

    protected override async Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        // Turns the grid's paging, sort and filter state into an OData request, renaming fields
        // through GridFieldNameODataMappings.
        var odataRequest = args.CreateODataRequest(GridFieldNameODataMappings);

        // When the user has chosen no sort, the newest transactions come first, matching the
        // descending sort shown on the DateStart column.
        if (!odataRequest.MultipleOrderings.Any())
        {
            odataRequest.OrderBy = nameof(Action.DateStart);
            odataRequest.OrderByEnum = OrderByEnum.Desc;
        }

        await LoadTransactionsAsync(odataRequest);
    }

    private async Task LoadTransactionsAsync(ODataRequest odataRequest)
    {
        // The whole load runs inside the loading state, so the grid shows as busy until the rows
        // are replaced.
        await LoadingState.DoExecuteAsync(async () =>
        {
            // The part is expanded so that Part/Unr, Part/Uid and Part/Descript can be sorted,
            // filtered and read; without it, Part would be absent and ItemNo, AdminNo and
            // Description would be empty strings.
            odataRequest.Expand = "part";

            // The request covers the ten years up to the current local time.
            var dateEnd = DateTime.Now;
            var request = new ActionsRequest(
                DateStart: dateEnd.AddYears(-10),
                DateEnd: DateTime.Now);

            // Maps account numbers to cost-center captions for the From and To columns.
            var accountNames = new Dictionary<int, string>();

            // If the cost-center call fails, ThenDo skips the loop and the map stays empty, so
            // From and To show raw account numbers instead of failing the load. If two cost
            // centers share a number, the later caption wins.
            var currenciesResult = await LogisticsApi.GetCostCentersAsync(cancellationToken: CancellationToken);
            currenciesResult.ThenDo(ccResult =>
            {
                foreach (var cc in ccResult.Value)
                {
                    accountNames[cc.Nr] = cc.Caption;
                }
            });

            // The date window and the OData paging, sort and filter state are sent together in one
            // call.
            var actionsResult = await LogisticsApi.GetActionsAsync(request, odataRequest, CancellationToken);

            await actionsResult.SwitchFirstAsync(
                async actionsResult =>
                {
                    var actions = actionsResult.Value.ToList();

                    // Count is the total number of matches on the server, not the number of rows
                    // on this page; the pager uses it to work out the page count.
                    GridTotal = Convert.ToInt32(actionsResult.Count);

                    // Each action becomes one row. For example, an AccountNrFrom of 12 shows the
                    // caption stored under 12, or the text "12" when no caption was loaded;
                    // missing text or part fields become empty strings.
                    GridViewModels = actions.Select(a =>
                    {
                        return new TransactionsViewModel
                        {
                            Entity = a,
                            Nr = a.Nr,
                            From = accountNames.TryGetValue(a.AccountNrFrom, out var fromName) ? fromName : a.AccountNrFrom.ToString(),
                            To = accountNames.TryGetValue(a.AccountNrTo, out var toName) ? toName : a.AccountNrTo.ToString(),
                            Details = a.Text ?? string.Empty,
                            Amount = a.Value,
                            Price = a.Price,
                            ItemNo = a.Part?.Unr?.ToString() ?? string.Empty,
                            AdminNo = a.Part?.Uid ?? string.Empty,
                            ProductCode = a.Mid ?? string.Empty,
                            Description = a.Part?.Descript ?? string.Empty,
                            UserName = a.UserName ?? string.Empty,
                            DateStart = a.DateStart,
                        };
                    }).ToList();

                    await Task.CompletedTask;
                },
                async error =>
                {
                    // After a failed load the rows and the total are cleared, so the grid shows an
                    // empty table instead of the previous page.
                    LogError($"An error occured while loading transactions: {error.Description}");
                    GridViewModels = Enumerable.Empty<TransactionsViewModel>();
                    GridTotal = 0;
                    await Task.CompletedTask;
                });

            // Success is returned whatever the outcome, since any error has already been logged
            // and shown as an empty grid above.
            return Result.Success;
        });
    }
}
