/*
 * A Blazor grid for administering external process records. On first render the base class sets up
 * the grid layout and then loads saved settings; the first error is logged and a re-render is
 * requested. The grid then calls OnGridLoadDataAsync. That method fetches the whole list from the
 * API only while the reload flag is set, then filters, sorts, counts and pages the cached list in
 * memory using the expression strings the grid sends. Row selection is two-way: the grid writes
 * through SelectedRowsInternal, which passes the new list to the parent. An action column shows
 * Edit and Delete buttons that hand the row's model to the parent's callbacks.
 */
using ErrorOr;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;

using System.Collections.Generic;

using Radzen;
using Radzen.Blazor;

using System.Linq;
using System.Linq.Dynamic.Core;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.ExternalProcess;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.ExternalProcess;

namespace LanriNor.Mobile.Client.UI.Pages.ExternalProcess;

public class ExternalProcessAdminGridView : RadzenGridBaseComponent<ExternalProcessAdminGridView, ExternalProcessAdminViewModel>
{
  #region Parameters

  /// <summary>
  /// Raised by the Edit button in the action column, with the view model of that button's row.
  /// </summary>
  [Parameter, EditorRequired] public required EventCallback<ExternalProcessAdminViewModel> OnEditRequest { get; set; }
  /// <summary>
  /// Raised by the Delete button in the action column, with the view model of that button's row.
  /// </summary>
  [Parameter, EditorRequired] public required EventCallback<ExternalProcessAdminViewModel> OnDeleteRequest { get; set; }
  /// <summary>
  /// The setter writes the field without raising SelectedRowsChanged, so a value the parent assigns
  /// is not echoed back to it; only changes made by the grid notify the parent.
  /// </summary>
  [Parameter, EditorRequired] public required IList<ExternalProcessAdminViewModel> SelectedRows
  {
    get => _selectedRows;
    set => _selectedRows = value;
  }

  /// <summary>
  /// Invoked from the SelectedRowsInternal setter whenever the grid reports a new selection.
  /// </summary>
  [Parameter] public EventCallback<IList<ExternalProcessAdminViewModel>> SelectedRowsChanged { get; set; }

  #endregion

  #region Fields

  /// <summary>
  /// Backing store for both SelectedRows and SelectedRowsInternal.
  /// </summary>
  IList<ExternalProcessAdminViewModel> _selectedRows;
  /// <summary>
  /// Cached, unfiltered result of the last successful API load; every filter, sort and page in
  /// OnGridLoadDataAsync is applied to this list. It stays empty until a load succeeds.
  /// </summary>
  List<ExternalProcessAdminViewModel> _allItems = new();
  /// <summary>
  /// Starts true so the first data request fetches from the API; Reload sets it again to force a
  /// refetch.
  /// </summary>
  bool _forceReload = true;

  #endregion

  #region Private Properties

  private IList<ExternalProcessAdminViewModel> SelectedRowsInternal
  {
    get => _selectedRows;
    set
    {
      _selectedRows = value;
      if (SelectedRowsChanged.HasDelegate)
      {
        // The returned task is discarded, so the setter does not wait for the parent's handler or
        // observe its exceptions.
        _ = SelectedRowsChanged.InvokeAsync(value);
      }
    }
  }

  /// <summary>
  /// Doubled braces leave literal {0}, {1} and {2} placeholders for Radzen's paging summary, while
  /// the selected count is filled in when the string is built, e.g. with 3 rows selected: "Page {0}
  /// of {1} ({2} items) (3 selected)".
  /// </summary>
  private string PagingSummaryText => $"Page {{0}} of {{1}} ({{2}} items) ({_selectedRows?.Count ?? 0} selected)";

  #endregion

  #region Services to inject

  [Inject] private IExternalProcessApi ExternalProcessApi { get; set; }

  #endregion

  public ExternalProcessAdminGridView()
    : base()
  {
    // Key under which the base component keeps this grid's column order, distinct from other
    // grids.
    SettingKey_GridColumnOrder = "external-process-admin-grid-state-csharp";
  }

  #region Public Methods

  public override void Reload()
  {
    // The flag is set before the base reload, so the next OnGridLoadDataAsync call reloads from
    // the API instead of reusing _allItems.
    _forceReload = true;
    base.Reload();
  }

  #endregion

  #region Base Methods

  protected override async Task OnAfterRenderAsync(bool firstRender)
  {
    // Initialization runs only once, after the first render.
    if (firstRender)
    {
      (await LoadingState.DoExecuteAsync(async () =>
      {
        // ThenAsync runs LoadMySettingsAsync only if layout initialization succeeded; the first
        // error short-circuits and reaches the error branch below.
        return await (await InitializeGridLayoutAsync())
          .ThenAsync(async _ => await LoadMySettingsAsync());
      }))
      .SwitchFirst(
        _ => { },
        error =>
        {
          // SwitchFirst passes only the first error, so only its description is logged.
          LogError("An error occurred while initializing the external process admin grid: " + error.Description);
        });
      // BuildRenderTree draws nothing while IsGridInitialized is false, so a new render is
      // requested after initialization has run.
      StateHasChanged();
    }
  }

  protected override void InitializeColumns()
  {
    // Maps each view-model property name to the field name used for OData; here every entry maps
    // to the same name.
    GridFieldNameODataMappings = new Dictionary<string, string>()
    {
      { nameof(ExternalProcessAdminViewModel.Id), "Id" },
      { nameof(ExternalProcessAdminViewModel.ProcessName), nameof(ExternalProcessAdminViewModel.ProcessName) },
      { nameof(ExternalProcessAdminViewModel.ExecutableFile), nameof(ExternalProcessAdminViewModel.ExecutableFile) },
      { nameof(ExternalProcessAdminViewModel.UseShellExecute), nameof(ExternalProcessAdminViewModel.UseShellExecute) },
      { nameof(ExternalProcessAdminViewModel.Arguments), nameof(ExternalProcessAdminViewModel.Arguments) },
      { nameof(ExternalProcessAdminViewModel.WorkingDirectory), nameof(ExternalProcessAdminViewModel.WorkingDirectory) },
      { nameof(ExternalProcessAdminViewModel.HideWindow), nameof(ExternalProcessAdminViewModel.HideWindow) },
      { nameof(ExternalProcessAdminViewModel.IsDisabled), nameof(ExternalProcessAdminViewModel.IsDisabled) },
    };

    // Default layout: OrderIndex 0 to 7 sets the initial column order, and every data column
    // starts visible.
    GridSettings = new RadzenGridSettings()
    {
      Columns = new Dictionary<string, RadzenColumnSettings>()
      {
        { nameof(ExternalProcessAdminViewModel.Id), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.Id), OrderIndex = 0, Visible = true, Width = "4rem", MinWidth = "3rem" } },
        { nameof(ExternalProcessAdminViewModel.ProcessName), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.ProcessName), OrderIndex = 1, Visible = true, Width = "10rem" } },
        { nameof(ExternalProcessAdminViewModel.ExecutableFile), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.ExecutableFile), OrderIndex = 2, Visible = true, Width = "10rem" } },
        { nameof(ExternalProcessAdminViewModel.UseShellExecute), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.UseShellExecute), OrderIndex = 3, Visible = true, Width = "8rem" } },
        { nameof(ExternalProcessAdminViewModel.Arguments), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.Arguments), OrderIndex = 4, Visible = true, Width = "10rem" } },
        { nameof(ExternalProcessAdminViewModel.WorkingDirectory), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.WorkingDirectory), OrderIndex = 5, Visible = true, Width = "10rem" } },
        { nameof(ExternalProcessAdminViewModel.HideWindow), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.HideWindow), OrderIndex = 6, Visible = true, Width = "7rem" } },
        { nameof(ExternalProcessAdminViewModel.IsDisabled), new RadzenColumnSettings() { Property = nameof(ExternalProcessAdminViewModel.IsDisabled), OrderIndex = 7, Visible = true, Width = "7rem" } },
      }
    };

    // Column titles keyed by property name; Id uses a fixed literal, and the other columns use
    // Translations members.
    GridColumTitles = new Dictionary<string, string>()
    {
      { nameof(ExternalProcessAdminViewModel.Id), "Id" },
      { nameof(ExternalProcessAdminViewModel.ProcessName), Translations.ExternalProcessAdmin_Table_Column_ProcessName },
      { nameof(ExternalProcessAdminViewModel.ExecutableFile), Translations.ExternalProcessAdmin_Table_Column_ExecutableFile },
      { nameof(ExternalProcessAdminViewModel.UseShellExecute), Translations.ExternalProcessAdmin_Table_Column_UseShellExecute },
      { nameof(ExternalProcessAdminViewModel.Arguments), Translations.ExternalProcessAdmin_Table_Column_Arguments },
      { nameof(ExternalProcessAdminViewModel.WorkingDirectory), Translations.ExternalProcessAdmin_Table_Column_WorkingDirectory },
      { nameof(ExternalProcessAdminViewModel.HideWindow), Translations.ExternalProcessAdmin_Table_Column_HideWindow },
      { nameof(ExternalProcessAdminViewModel.IsDisabled), Translations.ExternalProcessAdmin_Table_Column_IsDisabled },
    };
  }

  protected override async Task OnGridLoadDataAsync(LoadDataArgs args)
  {
    // A fetch happens only when flagged. Paging, sorting and filtering otherwise reuse the cached
    // list.
    if (_forceReload)
    {
      await LoadAllItemsAsync();
      // The flag is cleared even when the load fails, so a failed fetch is retried only after
      // another Reload, and _allItems keeps its earlier contents.
      _forceReload = false;
    }

    // An in-memory queryable lets System.Linq.Dynamic.Core apply the grid's filter and order
    // strings directly.
    IQueryable<ExternalProcessAdminViewModel> query = _allItems.AsQueryable();

    if (!string.IsNullOrEmpty(args.Filter))
    {
      // args.Filter is a dynamic LINQ expression string built by the grid and parsed at run time.
      query = query.Where(args.Filter);
    }

    if (!string.IsNullOrEmpty(args.OrderBy))
    {
      query = query.OrderBy(args.OrderBy);
    }

    // The total is counted after filtering but before paging, so the pager reflects the filtered
    // set; e.g. 40 items, 30 matching, Skip 25 and Top 25 give GridTotal 30 and 5 rows shown.
    GridTotal = query.Count();

    // If either Skip or Top is missing, every filtered row is returned unpaged.
    GridViewModels = !args.Skip.HasValue || !args.Top.HasValue
      ? query.ToList()
      : query.Skip(args.Skip.Value).Take(args.Top.Value).ToList();
  }

  #endregion

  #region Private methods

  private async Task LoadAllItemsAsync()
  {
    // The call is wrapped in LoadingState so the component shows its loading state while the API
    // call runs.
    await LoadingState.DoExecuteAsync(async () =>
    {
      return (await ExternalProcessApi.GetAsync(CancellationToken))
        .Then(items =>
        {
          // The spread builds a new list, replacing the cache rather than appending to it.
          _allItems = [.. items.Select(x => x.ToViewModel())];
          return Result.Success;
        })
        .Else(errors =>
        {
          // Only the first error's description is logged; the errors are still returned so
          // DoExecuteAsync sees a failure.
          LogError("Failed to load external processes: " + errors[0].Description);
          return errors;
        });
    });
  }

  #endregion

  #region UI

  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    // Nothing is rendered until the base class reports the grid layout as initialized.
    if (IsGridInitialized)
    {
      // Sequence numbers are fixed literals so Blazor's diffing matches the same frames across
      // renders.
      __builder.OpenComponent<RadzenDataGrid<ExternalProcessAdminViewModel>>(0);
      __builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
      // The grid calls back into OnGridLoadDataAsync whenever it needs rows after paging, sorting
      // or filtering.
      __builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<LoadDataArgs>(this, OnGridLoadDataAsync));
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
      __builder.AddComponentParameter(17, "FilterPopupRenderMode", PopupRenderMode.Initial);
      __builder.AddComponentParameter(18, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
      __builder.AddComponentParameter(19, "FilterMode", FilterMode.Advanced);
      __builder.AddComponentParameter(20, "Density", Radzen.Density.Compact);
      // Filters on different columns are combined with OR, not AND.
      __builder.AddComponentParameter(21, "LogicalFilterOperator", LogicalFilterOperator.Or);
      __builder.AddComponentParameter(22, "SelectionMode", DataGridSelectionMode.Multiple);
      __builder.AddComponentParameter(23, "ColumnReordered", EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<ExternalProcessAdminViewModel>>(this, OnGridColumnReorderedAsync));
      __builder.AddComponentParameter(24, "ColumnResized", EventCallback.Factory.Create<DataGridColumnResizedEventArgs<ExternalProcessAdminViewModel>>(this, OnDataGridColumnResizedAsync));
      __builder.AddComponentParameter(25, "PickedColumnsChanged", EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<ExternalProcessAdminViewModel>>(this, OnDataGridPickedColumnsChanged));
      __builder.AddComponentParameter(26, "PageSizeOptions", GridPageSizeOptions);
      // Initial page size; the user can pick another size from GridPageSizeOptions.
      __builder.AddComponentParameter(27, "PageSize", 25);
      // Value and ValueChanged bind the selection two-way, routing grid changes through
      // SelectedRowsInternal.
      __builder.AddComponentParameter(28, "Value", SelectedRowsInternal);
      __builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<IList<ExternalProcessAdminViewModel>>(this, value => SelectedRowsInternal = value));
      __builder.AddAttribute(30, "Columns", (RenderFragment)(columnsBuilder =>
      {
        // Columns flagged HasTemplate are skipped here; every other configured column gets a
        // generic column.
        foreach (RadzenColumnSettings settings in GridSettings.Columns.Values.Where(settings => !settings.HasTemplate))
        {
          columnsBuilder.OpenComponent<RadzenDataGridColumn<ExternalProcessAdminViewModel>>(31);
          // Keying by property lets Blazor keep each column instance matched to its settings when
          // the order changes.
          columnsBuilder.SetKey(settings.Property);
          columnsBuilder.AddComponentParameter(32, "UniqueID", settings.UniqueID);
          columnsBuilder.AddComponentParameter(33, "Property", settings.Property);
          columnsBuilder.AddComponentParameter(34, "Sortable", settings.Sortable);
          columnsBuilder.AddComponentParameter(35, "Filterable", settings.Filterable);
          // The title comes from GetColumnTitle, keyed by the column's property name.
          columnsBuilder.AddComponentParameter(36, "Title", GetColumnTitle(settings.Property));
          columnsBuilder.AddComponentParameter(37, "TextAlign", settings.TextAlign);
          columnsBuilder.AddComponentParameter(38, "OrderIndex", settings.OrderIndex);
          columnsBuilder.AddComponentParameter(39, "Visible", settings.Visible);
          columnsBuilder.AddComponentParameter(40, "MinWidth", settings.MinWidth);
          columnsBuilder.AddComponentParameter(41, "Width", settings.Width);
          columnsBuilder.AddComponentParameter(42, "MaxWidth", settings.MaxWidth);
          columnsBuilder.AddComponentParameter(43, "Reorderable", settings.Reorderable);
          columnsBuilder.AddComponentParameter(44, "Pickable", settings.Pickable);
          columnsBuilder.AddComponentParameter(45, "Frozen", settings.Frozen);
          columnsBuilder.AddComponentParameter(46, "SortOrder", settings.SortOrder);
          columnsBuilder.CloseComponent();
        }

        // The action column is appended after the data columns and kept out of sorting, filtering,
        // reordering and column picking.
        columnsBuilder.OpenComponent<RadzenDataGridColumn<ExternalProcessAdminViewModel>>(47);
        columnsBuilder.AddComponentParameter(48, "Title", "Action");
        columnsBuilder.AddComponentParameter(49, "Sortable", false);
        columnsBuilder.AddComponentParameter(50, "Filterable", false);
        columnsBuilder.AddComponentParameter(51, "Width", "10rem");
        columnsBuilder.AddComponentParameter(52, "TextAlign", TextAlign.Center);
        // Freezing keeps the Edit and Delete buttons in view while the other columns scroll
        // horizontally.
        columnsBuilder.AddComponentParameter(53, "Frozen", true);
        columnsBuilder.AddComponentParameter(54, "Reorderable", false);
        columnsBuilder.AddComponentParameter(55, "Pickable", false);
        columnsBuilder.AddAttribute(56, "Template", (RenderFragment<ExternalProcessAdminViewModel>)(data => templateBuilder =>
        {
          templateBuilder.AddContent(57, ActionColumnTemplate(data));
        }));
        columnsBuilder.CloseComponent();
      }));
      // Captures the rendered grid instance into DataGrid so the base component can act on it.
      __builder.AddComponentReferenceCapture(58, value => DataGrid = (RadzenDataGrid<ExternalProcessAdminViewModel>)value);
      __builder.CloseComponent();
    }
  }

  /// <summary>
  /// Renders the Edit and Delete buttons for one row, each closing over that row's model.
  /// </summary>
  private RenderFragment<ExternalProcessAdminViewModel> ActionColumnTemplate => model => builder =>
  {
    builder.OpenElement(59, "div");
    builder.AddAttribute(60, "class", "epa-action-col");

    builder.OpenComponent<MudButton>(61);
    builder.AddComponentParameter(62, "Variant", MudBlazor.Variant.Text);
    builder.AddComponentParameter(63, "Color", MudBlazor.Color.Primary);
    builder.AddComponentParameter(64, "Size", MudBlazor.Size.Small);
    // Clicking only forwards the model to the parent through OnEditRequest; the grid's data is not
    // changed here.
    builder.AddComponentParameter(65, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnEditRequest.InvokeAsync(model)));
    builder.AddAttribute(66, "ChildContent", (RenderFragment)(contentBuilder =>
    {
      // The button text is looked up through the Localize indexer and cast to string for display.
      contentBuilder.AddContent(67, (string)Localize[Translations.ExternalProcessAdmin_Button_Edit_Text]);
    }));
    builder.CloseComponent();

    // A literal space separates the two buttons inside the wrapper div.
    builder.AddMarkupContent(68, " ");

    builder.OpenComponent<MudButton>(69);
    builder.AddComponentParameter(70, "Variant", MudBlazor.Variant.Text);
    builder.AddComponentParameter(71, "Color", MudBlazor.Color.Error);
    builder.AddComponentParameter(72, "Size", MudBlazor.Size.Small);
    // Clicking only forwards the model to the parent through OnDeleteRequest; removing the row and
    // reloading are left to the parent.
    builder.AddComponentParameter(73, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDeleteRequest.InvokeAsync(model)));
    builder.AddAttribute(74, "ChildContent", (RenderFragment)(contentBuilder =>
    {
      contentBuilder.AddContent(75, (string)Localize[Translations.ExternalProcessAdmin_Button_Delete_Text]);
    }));
    builder.CloseComponent();

    builder.CloseElement();
  };

  #endregion
}
