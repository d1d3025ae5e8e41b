/*
 * Shows SmartBooker draft entries in a client-side Radzen data grid, with an eye button on each
 * row that raises OnShowEntry for that row's entry. InitializeColumns fills the column settings,
 * field mappings and localized titles that BuildRenderTree reads. BuildRenderTree emits nothing
 * until IsGridInitialized is true. On first render, OnAfterRenderAsync runs
 * InitializeGridLayoutAsync and then LoadMySettingsAsync under LoadingState, logs the first error
 * if either fails, and requests a re-render. Rows come only from DraftsList, so the grid's
 * load-data hook does no work.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class SmartBookerDraftsGridView : RadzenGridBaseComponent<SmartBookerDraftsGridView, SmartBookerDraftsEntry>
{
    #region [Component Parameters]

    /// <summary>
    /// Passed straight to the grid as Data, so sorting, filtering and paging all run over this
    /// in-memory list.
    /// </summary>
    [Parameter, EditorRequired]
    public required IList<SmartBookerDraftsEntry> DraftsList { get; set; }

    /// <summary>
    /// Invoked with the clicked row's entry when its eye button is pressed.
    /// </summary>
    [Parameter, EditorRequired]
    public required EventCallback<SmartBookerDraftsEntry> OnShowEntry { get; set; }

    #endregion

    #region [Template]

    /// <summary>
    /// Builds one small eye icon button per row. The lambda captures that row's entry, so each
    /// click reports its own row. Sequence numbers 50–54 stay clear of the 0–49 used in
    /// BuildRenderTree. Each read of this property creates a new fragment; InitializeColumns reads
    /// it once to set the Id column's Template.
    /// </summary>
    private RenderFragment<SmartBookerDraftsEntry> ShowEntryTemplate =>
        entry => builder =>
        {
            builder.OpenComponent<MudIconButton>(50);
            builder.AddComponentParameter(51, "Icon", Icons.Material.Outlined.RemoveRedEye);
            builder.AddComponentParameter(52, "Color", Color.Primary);
            builder.AddComponentParameter(53, "Size", Size.Small);
            // Passing this as the callback receiver makes Blazor re-render this component after
            // the handler completes.
            builder.AddComponentParameter(54, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnShowEntry.InvokeAsync(entry)));
            builder.CloseComponent();
        };

    #endregion

    #region [Rendering]

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Renders nothing until the grid is initialized; the StateHasChanged at the end of
        // first-render setup asks for the render that follows.
        if (!IsGridInitialized)
        {
            return;
        }

        builder.OpenComponent<RadzenDataGrid<SmartBookerDraftsEntry>>(0);
        // The height comes from ParentHeight in pixels, so a ParentHeight of 600 yields
        // "height:600px".
        builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
        builder.AddComponentParameter(2, "Data", DraftsList);
        builder.AddComponentParameter(3, "AllowFiltering", true);
        builder.AddComponentParameter(4, "AllowColumnResize", true);
        builder.AddComponentParameter(5, "AllowSorting", true);
        builder.AddComponentParameter(6, "AllowPaging", true);
        builder.AddComponentParameter(7, "Responsive", true);
        builder.AddComponentParameter(8, "FilterPopupRenderMode", PopupRenderMode.Initial);
        builder.AddComponentParameter(9, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
        builder.AddComponentParameter(10, "FilterMode", FilterMode.Advanced);
        builder.AddComponentParameter(11, "Density", Density.Compact);
        builder.AddComponentParameter(12, "PageSizeOptions", GridPageSizeOptions);
        // Initial page size; the choices offered are GridPageSizeOptions.
        builder.AddComponentParameter(13, "PageSize", 25);
        builder.AddAttribute(14, "Columns", (RenderFragment)(columnsBuilder =>
        {
            // Plain columns are emitted first. With the settings from InitializeColumns these are
            // TargetLocation, Notes and NrOfEntries, because only Id has HasTemplate set.
            foreach (RadzenColumnSettings column in GridSettings.Columns.Values.Where(s => !s.HasTemplate))
            {
                columnsBuilder.OpenComponent<RadzenDataGridColumn<SmartBookerDraftsEntry>>(15);
                columnsBuilder.AddComponentParameter(16, "UniqueID", column.UniqueID);
                columnsBuilder.AddComponentParameter(17, "Property", column.Property);
                columnsBuilder.AddComponentParameter(18, "Sortable", column.Sortable);
                columnsBuilder.AddComponentParameter(19, "Filterable", column.Filterable);
                columnsBuilder.AddComponentParameter(20, "Title", GetColumnTitle(column.Property));
                columnsBuilder.AddComponentParameter(21, "TextAlign", column.TextAlign);
                columnsBuilder.AddComponentParameter(22, "OrderIndex", column.OrderIndex);
                columnsBuilder.AddComponentParameter(23, "Visible", column.Visible);
                columnsBuilder.AddComponentParameter(24, "MinWidth", column.MinWidth);
                columnsBuilder.AddComponentParameter(25, "Width", column.Width);
                columnsBuilder.AddComponentParameter(26, "MaxWidth", column.MaxWidth);
                columnsBuilder.AddComponentParameter(27, "Reorderable", column.Reorderable);
                columnsBuilder.AddComponentParameter(28, "Pickable", column.Pickable);
                columnsBuilder.AddComponentParameter(29, "Frozen", column.Frozen);
                columnsBuilder.AddComponentParameter(30, "SortOrder", column.SortOrder);
                // Keying by property name keeps each column component's identity across re-renders
                // and reorders. Blazor rejects duplicate keys among siblings, so property names
                // must be unique across all columns.
                columnsBuilder.SetKey(column.Property);
                columnsBuilder.CloseComponent();
            }

            // Templated columns come second. They are read as the generic settings type because
            // only that type carries a row Template.
            foreach (RadzenColumnSettings<SmartBookerDraftsEntry> settings in
                     RadzenGridSettingsExtensions.FindTemplatedColumns<SmartBookerDraftsEntry>(GridSettings.Columns.Values))
            {
                columnsBuilder.OpenComponent<RadzenDataGridColumn<SmartBookerDraftsEntry>>(31);
                columnsBuilder.AddComponentParameter(32, "UniqueID", settings.UniqueID);
                columnsBuilder.AddComponentParameter(33, "Property", settings.Property);
                columnsBuilder.AddComponentParameter(34, "Sortable", settings.Sortable);
                columnsBuilder.AddComponentParameter(35, "Filterable", settings.Filterable);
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
                columnsBuilder.AddAttribute(47, "Template", (RenderFragment<SmartBookerDraftsEntry>)(data => cellBuilder =>
                {
                    // Invokes the column's template for this row's entry. For the Id column this
                    // produces the eye button from ShowEntryTemplate.
                    cellBuilder.AddContent(48, settings.Template(data));
                }));
                columnsBuilder.SetKey(settings.Property);
                columnsBuilder.CloseComponent();
            }
        }));
        // Stores the rendered grid instance in DataGrid once Blazor creates it.
        builder.AddComponentReferenceCapture(49, value => DataGrid = (RadzenDataGrid<SmartBookerDraftsEntry>)value);
        builder.CloseComponent();
    }

    #endregion

    #region [Overrides]

    public SmartBookerDraftsGridView()
    {
        // Set in the constructor so the key is already in place before any lifecycle method or
        // settings load runs.
        SettingKey_GridColumnOrder = "smartbooker-drafts-grid-state-csharp";
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // ThenAsync runs LoadMySettingsAsync only when InitializeGridLayoutAsync succeeded.
            // The first error from either step becomes the result.
            ErrorOr<Success> result = await LoadingState.DoExecuteAsync(async () =>
            {
                return await (await InitializeGridLayoutAsync())
                    .ThenAsync(async _ => await LoadMySettingsAsync());
            });

            // Success needs no action. On failure only the first error's description is logged and
            // no exception escapes.
            result.SwitchFirst(
                _ => { },
                error => LogError($"An error occurred while initializing the SmartBooker drafts grid: {error.Description}")
            );

            // OnAfterRenderAsync does not re-render on its own, so this call is what shows the
            // grid after setup. It runs whether or not setup succeeded.
            StateHasChanged();
        }
    }

    protected override void InitializeColumns()
    {
        // Each grid field name maps to the entry property of the same name, because this grid has
        // no separate server-side names.
        GridFieldNameODataMappings = new Dictionary<string, string>()
        {
            ["TargetLocation"] = nameof(SmartBookerDraftsEntry.TargetLocation),
            ["Notes"] = nameof(SmartBookerDraftsEntry.Notes),
            ["NrOfEntries"] = nameof(SmartBookerDraftsEntry.NrOfEntries),
            ["Id"] = nameof(SmartBookerDraftsEntry.Id),
        };

        // OrderIndex 0–3 fixes the default column order. The Id column is a narrow action column:
        // it holds the button template and cannot be sorted, filtered, reordered or picked.
        GridSettings = new RadzenGridSettings()
        {
            Columns = new Dictionary<string, RadzenColumnSettings>()
            {
                [nameof(SmartBookerDraftsEntry.TargetLocation)] = new RadzenColumnSettings()
                {
                    Property = nameof(SmartBookerDraftsEntry.TargetLocation),
                    OrderIndex = 0,
                    Visible = true
                },
                [nameof(SmartBookerDraftsEntry.Notes)] = new RadzenColumnSettings()
                {
                    Property = nameof(SmartBookerDraftsEntry.Notes),
                    OrderIndex = 1,
                    Visible = true
                },
                [nameof(SmartBookerDraftsEntry.NrOfEntries)] = new RadzenColumnSettings()
                {
                    Property = nameof(SmartBookerDraftsEntry.NrOfEntries),
                    OrderIndex = 2,
                    Visible = true,
                    Width = "6rem"
                },
                [nameof(SmartBookerDraftsEntry.Id)] = new RadzenColumnSettings<SmartBookerDraftsEntry>()
                {
                    Property = nameof(SmartBookerDraftsEntry.Id),
                    OrderIndex = 3,
                    Visible = true,
                    HasTemplate = true,
                    Template = ShowEntryTemplate,
                    Width = "3.5rem",
                    Sortable = false,
                    Filterable = false,
                    Reorderable = false,
                    Pickable = false
                },
            }
        };

        // The Id column gets an empty title, so the button column has a blank header.
        GridColumTitles = new Dictionary<string, string>()
        {
            [nameof(SmartBookerDraftsEntry.TargetLocation)] = Translations.Toolrequestor_TargetLocation_Text,
            [nameof(SmartBookerDraftsEntry.Notes)] = Translations.Toolrequestor_Notes_Text,
            [nameof(SmartBookerDraftsEntry.NrOfEntries)] = Translations.SmartBooker_NrOfRequests_Text,
            [nameof(SmartBookerDraftsEntry.Id)] = string.Empty,
        };
    }

    /// <summary>
    /// Rows are supplied through DraftsList, so this returns an already completed task and loads
    /// nothing.
    /// </summary>
    protected override Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        // Client-side data — no OData loading needed
        return Task.CompletedTask;
    }

    #endregion
}
