/*
 * Shows a server-paged Radzen grid of logistics actions limited to action type 5, building the
 * grid and its columns in C# instead of markup. On first render the base component's layout setup
 * and saved settings load run in order, and a re-render is then requested. After that, the grid
 * raises OnGridLoadDataAsync for paging, sorting and filtering; this builds an OData request and
 * passes it to LoadErrorBookingsAsync. That method fetches the actions with their part, then looks
 * up wear part captions and cost center captions, and joins them into row view models. It fills
 * GridViewModels and GridTotal, which BuildRenderTree reads on the next render.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using MudBlazor.Utilities;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics
{
    /// <summary>
    /// The second type argument fixes the row type; GridSettings, GridViewModels, GridTotal,
    /// LoadingState and DataGrid used below all come from the base.
    /// </summary>
    public class ErrorBookingsDataGrid
        : RadzenGridBaseComponent<ErrorBookingsDataGrid, LanriNor.Mobile.Client.UI.Models.Logistics.ErrorBookingsViewModel>
    {
        #region Private Properties
        /// <summary>
        /// Supplies both the actions shown as rows and the cost centers whose captions fill the
        /// From and To columns.
        /// </summary>
        [Inject] private LanriNor.Mobile.Client.Application.Features.RemoteApis.ILogisticsApi LogisticsApi { get; set; } = default!;
        /// <summary>
        /// Supplies parts with their wear part, whose caption fills the Type column.
        /// </summary>
        [Inject] private LanriNor.Mobile.Client.Application.Features.RemoteApis.IToolsApi ToolsApi { get; set; } = default!;

        /// <summary>
        /// Radzen fills {0} with the current page, {1} with the page count and {2} with the total
        /// item count.
        /// </summary>
        private string PagingSummaryText => "Page {0} of {1} ({2} items)";
        #endregion

        #region Constructors
        public ErrorBookingsDataGrid() : base()
        {
            // Set in the constructor so the key is in place before the first-render settings load
            // reads it.
            SettingKey_GridColumnOrder = "errorbookings-grid-state-csharp";
        }
        #endregion

        #region ComponentBase Members
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing renders until first-render setup finishes; the StateHasChanged call in
            // OnAfterRenderAsync triggers the render that gets past this check.
            if (!IsGridInitialized)
            {
                return;
            }

            // Sequence numbers are fixed literals so Blazor's diffing can match each parameter
            // across renders; they must stay constant, not computed.
            builder.OpenComponent<RadzenDataGrid<ErrorBookingsViewModel>>(0);
            builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
            // Supplying LoadData makes paging, sorting and filtering server-side: the grid shows
            // only Data and uses Count as the total.
            builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<LoadDataArgs>(this, OnGridLoadDataAsync));
            builder.AddComponentParameter(3, "Data", GridViewModels);
            // Count is the server-side total, not the page length; with 60 matches and page size
            // 25 the pager shows 3 pages.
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
            builder.AddComponentParameter(17, "FilterPopupRenderMode", Radzen.PopupRenderMode.Initial);
            builder.AddComponentParameter(18, "FilterCaseSensitivity", Radzen.FilterCaseSensitivity.CaseInsensitive);
            builder.AddComponentParameter(19, "FilterMode", Radzen.FilterMode.Advanced);
            builder.AddComponentParameter(20, "Density", Radzen.Density.Compact);
            builder.AddComponentParameter(21, "LogicalFilterOperator", Radzen.LogicalFilterOperator.And);
            builder.AddComponentParameter(22, "SelectionMode", Radzen.DataGridSelectionMode.Single);
            // Reorder, resize and column-picker changes are passed to base-class handlers.
            builder.AddComponentParameter(23, "ColumnReordered", EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<ErrorBookingsViewModel>>(this, OnGridColumnReorderedAsync));
            builder.AddComponentParameter(24, "ColumnResized", EventCallback.Factory.Create<DataGridColumnResizedEventArgs<ErrorBookingsViewModel>>(this, OnDataGridColumnResizedAsync));
            builder.AddComponentParameter(25, "PickedColumnsChanged", EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<ErrorBookingsViewModel>>(this, OnDataGridPickedColumnsChanged));
            builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
            builder.AddComponentParameter(27, "PageSize", 25);
            builder.AddAttribute(28, "Columns", (RenderFragment)(columnsBuilder =>
            {
                // Columns flagged HasTemplate are skipped here; on-screen order follows each
                // column's OrderIndex, not dictionary order.
                foreach (var c in GridSettings.Columns.Values.Where(settings => !settings.HasTemplate))
                {
                    columnsBuilder.OpenComponent<RadzenDataGridColumn<ErrorBookingsViewModel>>(29);
                    columnsBuilder.AddComponentParameter(30, "UniqueID", c.UniqueID);
                    columnsBuilder.AddComponentParameter(31, "Property", c.Property);
                    columnsBuilder.AddComponentParameter(32, "Sortable", c.Sortable);
                    columnsBuilder.AddComponentParameter(33, "Filterable", c.Filterable);
                    // The title is looked up by property name, the same key used in
                    // GridColumTitles.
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
                    // Keying by property lets Blazor keep each column component with its property
                    // when columns are reordered or hidden, instead of matching them by position.
                    columnsBuilder.SetKey(c.Property);
                    columnsBuilder.CloseComponent();
                }
            }));
            // DataGrid is assigned only once the grid has rendered, so it is unset before that.
            builder.AddComponentReferenceCapture(45, value => DataGrid = (RadzenDataGrid<ErrorBookingsViewModel>)value);
            builder.CloseComponent();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs once; ThenAsync loads settings only if layout initialization succeeded, and any
            // error from either step goes to ElseDo.
            if (firstRender)
            {
                (await LoadingState.DoExecuteAsync(async () =>
                    (
                        await InitializeGridLayoutAsync()
                    ).ThenAsync(async _ =>
                        await LoadMySettingsAsync()
                    )
                )).ElseDo((errors) =>
                {
                    // Only the first error's description is logged; later errors are dropped.
                    LogError($"An error occured while initializing the error bookings grid: {errors.First().Description}");
                });

                // OnAfterRenderAsync does not re-render by itself, so this is needed for
                // BuildRenderTree to run again with the grid set up.
                StateHasChanged();
            }
        }
        #endregion

        #region Protected Methodss
        protected override void InitializeColumns()
        {
            // Translates grid property names to OData paths on the action entity; From, To and
            // Type are filled from separate lookups and have no entry here.
            GridFieldNameODataMappings = new Dictionary<string, string>
            {
                { nameof(ErrorBookingsViewModel.ItemNo),      "Part/Unr" },
                { nameof(ErrorBookingsViewModel.AdminNo),     "Part/Uid" },
                { nameof(ErrorBookingsViewModel.Description), "Part/Descript" },
                { nameof(ErrorBookingsViewModel.StartDate),   "DateStart" },
            };

            // Default layout: all seven columns visible, in OrderIndex order 0 to 6.
            GridSettings = new()
            {
                Columns = new Dictionary<string, RadzenColumnSettings>
                {
                    { nameof(ErrorBookingsViewModel.ItemNo),          new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.ItemNo), OrderIndex = 0, Visible = true } },
                    { nameof(ErrorBookingsViewModel.AdminNo),         new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.AdminNo), OrderIndex = 1, Visible = true } },
                    { nameof(ErrorBookingsViewModel.From),            new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.From), OrderIndex = 2, Visible = true } },
                    { nameof(ErrorBookingsViewModel.To),              new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.To), OrderIndex = 3, Visible = true } },
                    { nameof(ErrorBookingsViewModel.Type),            new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.Type), OrderIndex = 4, Visible = true } },
                    { nameof(ErrorBookingsViewModel.Description),     new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.Description), OrderIndex = 5, Visible = true } },
                    { nameof(ErrorBookingsViewModel.StartDate),       new RadzenColumnSettings { Property = nameof(ErrorBookingsViewModel.StartDate), OrderIndex = 6, Visible = true } },
                }
            };

            // Titles come from localized resources, keyed by the same property names as the column
            // settings.
            GridColumTitles = new Dictionary<string, string>
            {
                { nameof(ErrorBookingsViewModel.ItemNo),      Translations.ErrorBookings_ItemNo_Title },
                { nameof(ErrorBookingsViewModel.AdminNo),     Translations.ErrorBookings_AdminNo_Title },
                { nameof(ErrorBookingsViewModel.From),        Translations.ErrorBookings_From_Title },
                { nameof(ErrorBookingsViewModel.To),          Translations.ErrorBookings_To_Title },
                { nameof(ErrorBookingsViewModel.Type),        Translations.ErrorBookings_Type_Title },
                { nameof(ErrorBookingsViewModel.Description), Translations.ErrorBookings_Description_Title },
                { nameof(ErrorBookingsViewModel.StartDate),   Translations.ErrorBookings_StartDate_Title },
            };
        }

        protected override async Task OnGridLoadDataAsync(LoadDataArgs args)
        {
            // Paging, sort and filter arguments become an OData request, with column names
            // rewritten through the mapping above.
            var odataRequest = args.CreateODataRequest(GridFieldNameODataMappings);
            // Default ordering: newest bookings first
            if (!odataRequest.MultipleOrderings.Any())
            {
                // With no user sort, the newest StartDate comes first; once the user sorts any
                // column, that ordering replaces this default.
                odataRequest.OrderBy = "DateStart";
                odataRequest.OrderByEnum = Application.Http.OData.OrderByEnum.Desc;
            }
            await LoadErrorBookingsAsync(odataRequest);
        }
        #endregion

        #region Private Methods
        private async Task LoadErrorBookingsAsync(ODataRequest odataRequest)
        {

            // The user filter is wrapped in parentheses so an "or" inside it cannot bypass the
            // type limit: "A or B" becomes "(ActionTypeNr eq 5) and (A or B)".
            await LoadingState.DoExecuteAsync(async () =>
            {
                // Only error bookings, including their part
                odataRequest.Filter = string.IsNullOrWhiteSpace(odataRequest.Filter) ? "ActionTypeNr eq 5" : $"(ActionTypeNr eq 5) and ({odataRequest.Filter})";
                // Expanding part fills a.Part; without it ItemNo, AdminNo and Description would
                // map to empty strings.
                odataRequest.Expand = "part";

#pragma warning disable CS8602 // Dereference of a possibly null reference.
                await (await LogisticsApi.GetActionsAsync(new ActionsRequest(), odataRequest, CancellationToken))
                    .SwitchFirstAsync(async actionsResult =>
                    {
                        // Materialized once because the list is enumerated both for part ids and
                        // for mapping.
                        var actions = actionsResult.Value.ToList();
                        // The total count from the response drives the pager, independent of how
                        // many rows this page holds.
                        GridTotal = Convert.ToInt32(actionsResult.Count);

                        // Fetch wear part captions for the 'Type' column
                        var wearPartCaptions = new Dictionary<int, string>();
                        // Duplicates are removed, so actions on parts 7, 7 and 9 produce the
                        // filter "Nr in (7, 9)".
                        var partIds = actions.Select(a => a.PartId).Distinct().ToList();
                        // Skips the parts call for an empty page, which would otherwise send an
                        // empty "in ()" list.
                        if (partIds.Count > 0)
                        {
                            (await ToolsApi.GetPartsAsync(new ODataRequest
                            {
                                Expand = "wearPartNavigation",
                                Filter = $"Nr in ({string.Join(", ", partIds)})",
                                Count = true
                            }, CancellationToken))
                            .ThenDo(partsResult =>
                            {
                                // Parts without a wear part get no entry, so their Type cell stays
                                // empty.
                                foreach (var p in partsResult.Value.Where(p => p.WearPartNavigation is not null))
                                {
                                    // If the parts call fails, ThenDo does nothing and every Type
                                    // cell is blank, with nothing logged.
                                    wearPartCaptions[(int)p.Nr] = p.WearPartNavigation.Caption ?? string.Empty;
                                }
                            });
                        }

                        // Fetch Account names for both 'From' and 'To'
                        var accountNames = new Dictionary<int, string>();

                        (await LogisticsApi.GetCostCentersAsync(default, CancellationToken))
                        .ThenDo(ccResult =>
                        {

                            // Every cost center is fetched on each page load, because the request
                            // sent here has no filter built from the page's account numbers.
                            foreach (var c in ccResult.Value)
                            {
                                // Indexer assignment means a repeated Nr overwrites the earlier
                                // caption instead of throwing; on a failed call the dictionary
                                // stays empty and From and To are blank.
                                accountNames[c.Nr] = c.Caption;
                            }
                        });

                        // Map Actions to ErrorBookingsViewModel using the Account dictionary
                        GridViewModels = actions.Select(a => new ErrorBookingsViewModel()
                        {
                            Entity = a,
                            ItemNo = a.Part?.Unr.ToString() ?? string.Empty,
                            AdminNo = a.Part?.Uid ?? string.Empty,
                            From = accountNames.TryGetValue(a.AccountNrFrom, out var fromName) ? fromName : string.Empty,
                            To = accountNames.TryGetValue(a.AccountNrTo, out var toName) ? toName : string.Empty,
                            Type = wearPartCaptions.TryGetValue(a.PartId, out var type) ? type : string.Empty,
                            Description = a.Part?.Descript ?? string.Empty,
                            StartDate = a.DateStart,

                        }).ToList();
                    },
                    error =>
                    {
                        // Clearing rows and total makes the grid show an empty result, not the
                        // previous page, after a failed load.
                        LogError($"An error occured while loading error bookings: {error.Description}");
                        GridViewModels = Enumerable.Empty<ErrorBookingsViewModel>();
                        GridTotal = 0;
                        return Task.CompletedTask;
                    });
#pragma warning restore CS8602 // Dereference of a possibly null reference.

                // Success is returned even after an API error, because both branches above have
                // already handled their outcome.
                return Result.Success;
            });
        }
        #endregion
    }
}
