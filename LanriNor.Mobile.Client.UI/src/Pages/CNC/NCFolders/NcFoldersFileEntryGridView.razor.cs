/*
 * Shows a folder's file entries in a Radzen data grid, with paging, sorting, filtering and row
 * selection done in memory over the FileEntries parameter. Deleting, downloading, viewing, opening
 * subfolders and saving comments are all raised as callbacks for the parent to carry out. The grid
 * is not rendered until the inherited layout has been set up: the first OnAfterRenderAsync loads
 * the layout and settings and then re-renders. Later changes to FileEntries set a reload flag in
 * OnParametersSet, and the next render after that calls Reload on the captured grid. The grid then
 * calls back into OnGridLoadDataAsync for the current page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.NCFolders;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders
{
    /// <summary>
    /// Grid component built by hand in BuildRenderTree. Column layout, titles and field mappings
    /// are supplied to the generic base through InitializeColumns.
    /// </summary>
    public class NcFoldersFileEntryGridView
        : RadzenGridBaseComponent<NcFoldersFileEntryGridView, NcFoldersFileEntryViewModel>
    {
        /// <summary>
        /// SVG path markup passed as the Icon of the per-row delete button.
        /// </summary>
        private const string DeleteIcon =
            "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>";

        /// <summary>
        /// SVG path markup for the download button, used for both the callback button and the link
        /// button.
        /// </summary>
        private const string DownloadIcon =
            "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 9h-4V3H9v6H5l7 7 7-7zm-8 2V5h2v6h1.17L12 13.17 9.83 11H11zm-6 7h14v2H5z\"/>";

        /// <summary>
        /// SVG path markup for the button that raises OnOpenViewer.
        /// </summary>
        private const string ViewIcon =
            "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M12 6c3.79 0 7.17 2.13 8.82 5.5C19.17 14.87 15.79 17 12 17s-7.17-2.13-8.82-5.5C4.83 8.13 8.21 6 12 6m0-2C7 4 2.73 7.11 1 11.5 2.73 15.89 7 19 12 19s9.27-3.11 11-7.5C21.27 7.11 17 4 12 4zm0 5c1.38 0 2.5 1.12 2.5 2.5S13.38 14 12 14s-2.5-1.12-2.5-2.5S10.62 9 12 9m0-2c-2.48 0-4.5 2.02-4.5 4.5S9.52 16 12 16s4.5-2.02 4.5-4.5S14.48 7 12 7z\"/>";

        /// <summary>
        /// Backing field shared by the public SelectedRows parameter and SelectedRowsInternal. Only
        /// writes through SelectedRowsInternal notify the parent.
        /// </summary>
        private IList<NcFoldersFileEntryViewModel> _selectedRows = null!;
        /// <summary>
        /// Passed by reference to the inherited HasParameterChanged so it can track FileEntries
        /// between parameter sets.
        /// </summary>
        private int _trackFileEntries = 0;
        /// <summary>
        /// Set when FileEntries changes and cleared once Reload has been issued. It stays set
        /// across several parameter sets until a render can act on it.
        /// </summary>
        private bool _needGridReload = false;

        [Parameter, EditorRequired]
        public required bool HasWriteRight { get; set; }

        [Parameter, EditorRequired]
        public required string[] AllowedFileExtensions { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback<int> OnDelete { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback<int> OnOpenViewer { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback<int> OnOpenNcFolder { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback<NcFoldersFileEntryViewModel> OnDownload { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback<NcFoldersFileEntryViewModel> OnSaveComment { get; set; }

        [Parameter]
        public List<Models.FileEntry> FileEntries { get; set; } = null!;

        [Parameter]
        public IList<NcFoldersFileEntryViewModel> SelectedRows
        {
            // A value pushed in by the parent is stored without raising SelectedRowsChanged, so
            // binding does not echo it back.
            get => this._selectedRows;
            set => this._selectedRows = value;
        }

        [Parameter]
        public EventCallback<IList<NcFoldersFileEntryViewModel>> SelectedRowsChanged { get; set; }

        /// <summary>
        /// Radzen fills the placeholders with the current page, the page count and the total item
        /// count, in that order.
        /// </summary>
        private string PagingSummaryText => "Page {0} of {1} ({2} items)";

        /// <summary>
        /// Selection as seen by the grid. Setting it stores the list and passes it on to the
        /// parent, completing a two-way binding of SelectedRows.
        /// </summary>
        private IList<NcFoldersFileEntryViewModel> SelectedRowsInternal
        {
            get => this._selectedRows;
            set
            {
                this._selectedRows = value;

                if (this.SelectedRowsChanged.HasDelegate)
                {
                    // The callback is started but not awaited, so the setter stays synchronous.
                    // Exceptions from the parent handler are not observed here.
                    _ = this.SelectedRowsChanged.InvokeAsync(value);
                }
            }
        }

        public NcFoldersFileEntryGridView()
        {
            // Set in the constructor so the key is in place before LoadMySettingsAsync runs on
            // first render.
            this.SettingKey_GridColumnOrder = "ncfolders-files-grid-state-csharp";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing is rendered until the layout is initialized. The StateHasChanged call at the
            // end of first-render setup triggers the render that emits the grid.
            if (!this.IsGridInitialized)
            {
                return;
            }

            builder.OpenComponent<RadzenDataGrid<NcFoldersFileEntryViewModel>>(0);
            builder.AddComponentParameter(1, "Style", $"height:{this.ParentHeight}px");
            // Paging, sorting and filtering requests from the grid come back through
            // OnGridLoadDataAsync. That method fills GridViewModels and GridTotal, which are bound
            // just below.
            builder.AddComponentParameter(2, "LoadData", EventCallback.Factory.Create<LoadDataArgs>(this, this.OnGridLoadDataAsync));
            builder.AddComponentParameter(3, "Data", this.GridViewModels);
            builder.AddComponentParameter(4, "Count", this.GridTotal);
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
            builder.AddComponentParameter(15, "PagingSummaryFormat", this.PagingSummaryText);
            builder.AddComponentParameter(16, "Responsive", true);
            builder.AddComponentParameter(17, "FilterPopupRenderMode", Radzen.PopupRenderMode.Initial);
            builder.AddComponentParameter(18, "FilterCaseSensitivity", Radzen.FilterCaseSensitivity.CaseInsensitive);
            builder.AddComponentParameter(19, "FilterMode", Radzen.FilterMode.Advanced);
            builder.AddComponentParameter(20, "Density", Radzen.Density.Compact);
            // Or matches the operator OnGridLoadDataAsync passes when it applies the filters.
            builder.AddComponentParameter(21, "LogicalFilterOperator", Radzen.LogicalFilterOperator.Or);
            builder.AddComponentParameter(22, "SelectionMode", Radzen.DataGridSelectionMode.Multiple);
            builder.AddComponentParameter(23, "ColumnReordered", EventCallback.Factory.Create<DataGridColumnReorderedEventArgs<NcFoldersFileEntryViewModel>>(this, this.OnGridColumnReorderedAsync));
            builder.AddComponentParameter(24, "ColumnResized", EventCallback.Factory.Create<DataGridColumnResizedEventArgs<NcFoldersFileEntryViewModel>>(this, this.OnDataGridColumnResizedAsync));
            builder.AddComponentParameter(25, "PickedColumnsChanged", EventCallback.Factory.Create<DataGridPickedColumnsChangedEventArgs<NcFoldersFileEntryViewModel>>(this, this.OnDataGridPickedColumnsChanged));
            builder.AddComponentParameter(26, "PageSizeOptions", this.GridPageSizeOptions);
            // Initial page size is fixed at 25, independent of the options offered in
            // GridPageSizeOptions.
            builder.AddComponentParameter(27, "PageSize", 25);
            builder.AddComponentParameter(28, "Value", this.SelectedRowsInternal);
            // Row selection by the user goes through SelectedRowsInternal so the parent is
            // notified.
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<IList<NcFoldersFileEntryViewModel>>(this, value => this.SelectedRowsInternal = value));
            builder.AddAttribute(30, "Columns", (RenderFragment)(columns =>
            {
                // Plain columns are emitted first and templated ones after. Display order comes
                // from the OrderIndex parameter, not emission order. The same sequence numbers
                // repeat on each pass, so SetKey on the property name lets the diff match columns
                // when their order or visibility changes.
                foreach (var c in this.GridSettings.Columns.Values.Where(s => !s.HasTemplate))
                {
                    columns.OpenComponent<RadzenDataGridColumn<NcFoldersFileEntryViewModel>>(31);
                    columns.AddComponentParameter(32, "UniqueID", c.UniqueID);
                    columns.AddComponentParameter(33, "Property", c.Property);
                    columns.AddComponentParameter(34, "Sortable", c.Sortable);
                    columns.AddComponentParameter(35, "Filterable", c.Filterable);
                    columns.AddComponentParameter(36, "Title", this.GetColumnTitle(c.Property));
                    columns.AddComponentParameter(37, "TextAlign", c.TextAlign);
                    columns.AddComponentParameter(38, "OrderIndex", c.OrderIndex);
                    columns.AddComponentParameter(39, "Visible", c.Visible);
                    columns.AddComponentParameter(40, "MinWidth", c.MinWidth);
                    columns.AddComponentParameter(41, "Width", c.Width);
                    columns.AddComponentParameter(42, "MaxWidth", c.MaxWidth);
                    columns.AddComponentParameter(43, "Reorderable", c.Reorderable);
                    columns.AddComponentParameter(44, "Pickable", c.Pickable);
                    columns.AddComponentParameter(45, "Frozen", c.Frozen);
                    columns.AddComponentParameter(46, "SortOrder", c.SortOrder);
                    columns.SetKey(c.Property);
                    columns.CloseComponent();
                }

                // Templated columns get the same parameters as plain ones, plus a Template that
                // renders the settings' fragment for each row.
                foreach (var settings in RadzenGridSettingsExtensions.FindTemplatedColumns<NcFoldersFileEntryViewModel>(this.GridSettings.Columns.Values))
                {
                    columns.OpenComponent<RadzenDataGridColumn<NcFoldersFileEntryViewModel>>(47);
                    columns.AddComponentParameter(48, "UniqueID", settings.UniqueID);
                    columns.AddComponentParameter(49, "Property", settings.Property);
                    columns.AddComponentParameter(50, "Sortable", settings.Sortable);
                    columns.AddComponentParameter(51, "Filterable", settings.Filterable);
                    columns.AddComponentParameter(52, "Title", this.GetColumnTitle(settings.Property));
                    columns.AddComponentParameter(53, "TextAlign", settings.TextAlign);
                    columns.AddComponentParameter(54, "OrderIndex", settings.OrderIndex);
                    columns.AddComponentParameter(55, "Visible", settings.Visible);
                    columns.AddComponentParameter(56, "MinWidth", settings.MinWidth);
                    columns.AddComponentParameter(57, "Width", settings.Width);
                    columns.AddComponentParameter(58, "MaxWidth", settings.MaxWidth);
                    columns.AddComponentParameter(59, "Reorderable", settings.Reorderable);
                    columns.AddComponentParameter(60, "Pickable", settings.Pickable);
                    columns.AddComponentParameter(61, "Frozen", settings.Frozen);
                    columns.AddComponentParameter(62, "SortOrder", settings.SortOrder);
                    // Wraps the per-row fragment from the column settings in a cell fragment, as
                    // the grid's Template parameter requires.
                    columns.AddAttribute(63, "Template", (RenderFragment<NcFoldersFileEntryViewModel>)(data => cell => cell.AddContent(64, settings.Template(data))));
                    columns.SetKey(settings.Property);
                    columns.CloseComponent();
                }
            }));
            // Keeps the grid instance so OnAfterRenderAsync can call Reload on it after
            // FileEntries changes.
            builder.AddComponentReferenceCapture(65, value => this.DataGrid = (RadzenDataGrid<NcFoldersFileEntryViewModel>)value);
            builder.CloseComponent();
        }

        protected override void OnParametersSet()
        {
            base.OnParametersSet();

            // OR-ing keeps a reload that is still pending from an earlier parameter set. A later
            // set with unchanged entries cannot cancel it.
            this._needGridReload =
                HasParameterChanged(ref this._trackFileEntries, this.FileEntries) ||
                this._needGridReload;

            // Before initialization no grid exists to reload. The grid, once rendered, requests
            // its first page itself, so the flag is dropped here.
            if (this._needGridReload && !this.IsGridInitialized)
            {
                this._needGridReload = false;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Layout setup and settings loading run once, inside LoadingState. LoadMySettingsAsync
            // only runs if InitializeGridLayoutAsync succeeded. On failure only the first error's
            // description is logged and the grid may stay unrendered.
            if (firstRender)
            {
                (await this.LoadingState.DoExecuteAsync(
                    async () => await (await this.InitializeGridLayoutAsync()).ThenAsync(async _ => await this.LoadMySettingsAsync())))
                    .SwitchFirst(
                        _ => { },
                        error =>
                        {
                            this.LogError(
                                $"An error occurred while initializing the file entry grid: {error.Description}");
                        }
                        );

                // A second render is needed because the first one produced no output while the
                // grid was uninitialized.
                this.StateHasChanged();

                // The reload check is skipped on first render. Any flag set before initialization
                // was already cleared in OnParametersSet.
                return;
            }

            if (this._needGridReload)
            {
                // Cleared before Reload so that the renders Reload causes do not trigger another
                // reload.
                this._needGridReload = false;

                // Does nothing if the grid reference has not been captured yet.
                this.DataGrid?.Reload();
            }
        }

        protected override void InitializeColumns()
        {
            // Each grid field maps to a field of the same name.
            this.GridFieldNameODataMappings = new()
            {
                { nameof(NcFoldersFileEntryViewModel.Nr), nameof(NcFoldersFileEntryViewModel.Nr) },
                { nameof(NcFoldersFileEntryViewModel.FileIcon), nameof(NcFoldersFileEntryViewModel.FileIcon) },
                { nameof(NcFoldersFileEntryViewModel.FileName), nameof(NcFoldersFileEntryViewModel.FileName) },
                { nameof(NcFoldersFileEntryViewModel.Version), nameof(NcFoldersFileEntryViewModel.Version) },
                { nameof(NcFoldersFileEntryViewModel.RCState), nameof(NcFoldersFileEntryViewModel.RCState) },
                { nameof(NcFoldersFileEntryViewModel.UserIdModified), nameof(NcFoldersFileEntryViewModel.UserIdModified) },
                { nameof(NcFoldersFileEntryViewModel.DateModified), nameof(NcFoldersFileEntryViewModel.DateModified) },
                { nameof(NcFoldersFileEntryViewModel.Comment), nameof(NcFoldersFileEntryViewModel.Comment) },
            };

            // Nr and FileIcon are fixed-width action columns. The user cannot sort, filter, pick
            // or reorder them. FileName and Comment are templated but keep the base defaults for
            // the unset options. Keys match the Property names, which the column loop in
            // BuildRenderTree uses as render keys.
            this.GridSettings = new RadzenGridSettings
            {
                Columns = new Dictionary<string, RadzenColumnSettings>
                {
                    { nameof(NcFoldersFileEntryViewModel.Nr), new RadzenColumnSettings<NcFoldersFileEntryViewModel>() {
                        Property = nameof(NcFoldersFileEntryViewModel.Nr),
                        OrderIndex = 0,
                        Visible = true,
                        HasTemplate = true,
                        Template = this.DeleteTemplate,
                        MinWidth = "48px",
                        Width = "48px",
                        MaxWidth = "48px",
                        Sortable = false,
                        Filterable = false,
                        Pickable = false,
                        Reorderable = false,
                    } },
                    { nameof(NcFoldersFileEntryViewModel.FileIcon), new RadzenColumnSettings<NcFoldersFileEntryViewModel>() {
                        Property = nameof(NcFoldersFileEntryViewModel.FileIcon),
                        OrderIndex = 1,
                        Visible = true,
                        HasTemplate = true,
                        Template = this.FileIconTemplate,
                        MinWidth = "100px",
                        Width = "100px",
                        MaxWidth = "100px",
                        Sortable = false,
                        Filterable = false,
                        Pickable = false,
                        Reorderable = false,
                    } },
                    { nameof(NcFoldersFileEntryViewModel.FileName), new RadzenColumnSettings<NcFoldersFileEntryViewModel>() {
                        Property = nameof(NcFoldersFileEntryViewModel.FileName),
                        OrderIndex = 2,
                        Visible = true,
                        HasTemplate = true,
                        Template = this.FileNameTemplate,
                    } },
                    { nameof(NcFoldersFileEntryViewModel.Version), new RadzenColumnSettings {
                        Property = nameof(NcFoldersFileEntryViewModel.Version),
                        OrderIndex = 3,
                        Visible = true,
                        Width = "80px",
                    } },
                    { nameof(NcFoldersFileEntryViewModel.RCState), new RadzenColumnSettings {
                        Property = nameof(NcFoldersFileEntryViewModel.RCState),
                        OrderIndex = 4,
                        Visible = true,
                        Width = "80px",
                    } },
                    { nameof(NcFoldersFileEntryViewModel.UserIdModified), new RadzenColumnSettings {
                        Property = nameof(NcFoldersFileEntryViewModel.UserIdModified),
                        OrderIndex = 5,
                        Visible = true,
                    } },
                    { nameof(NcFoldersFileEntryViewModel.DateModified), new RadzenColumnSettings {
                        Property = nameof(NcFoldersFileEntryViewModel.DateModified),
                        OrderIndex = 6,
                        Visible = true,
                    } },
                    { nameof(NcFoldersFileEntryViewModel.Comment), new RadzenColumnSettings<NcFoldersFileEntryViewModel>() {
                        Property = nameof(NcFoldersFileEntryViewModel.Comment),
                        OrderIndex = 7,
                        Visible = true,
                        HasTemplate = true,
                        Template = this.CommentTemplate,
                    } },
                },
            };

            // Nr carries the delete button and has an empty header. The other titles come from the
            // localized Translations resources.
            this.GridColumTitles = new()
            {
                { nameof(NcFoldersFileEntryViewModel.Nr), string.Empty },
                { nameof(NcFoldersFileEntryViewModel.FileIcon), Translations.NcFolders_DataType_Title },
                { nameof(NcFoldersFileEntryViewModel.FileName), Translations.NcFolders_File_Title },
                { nameof(NcFoldersFileEntryViewModel.Version), Translations.NcFolders_Version_Title },
                { nameof(NcFoldersFileEntryViewModel.RCState), Translations.NcFolders_Revision_Title },
                { nameof(NcFoldersFileEntryViewModel.UserIdModified), Translations.NcFolders_Editor_Title },
                { nameof(NcFoldersFileEntryViewModel.DateModified), Translations.NcFolders_Modified_Title },
                { nameof(NcFoldersFileEntryViewModel.Comment), Translations.NcFolders_Comment_Title },
            };
        }

        /// <summary>
        /// Paging, sorting and filtering arguments are applied to the mapped FileEntries list, and
        /// only the requested page is handed to the grid. A null list shows an empty grid with a
        /// total of 0.
        /// </summary>
        protected override Task OnGridLoadDataAsync(LoadDataArgs args)
        {
            // All entries are mapped to view models on every load. Filtering and sorting therefore
            // work on the whole list, not on what the grid last showed.
            var filtered = (this.FileEntries?.Select(x => x.ToViewModel()).ToList() ??
                Enumerable.Empty<NcFoldersFileEntryViewModel>()).AsQueryable();

            if (args.Filters != null && args.Filters.Any())
            {
                // Filters are combined with Or and compared without regard to case, matching the
                // grid's own settings.
                filtered = filtered.Where(args.Filters, Radzen.LogicalFilterOperator.Or, Radzen.FilterCaseSensitivity.CaseInsensitive);
            }

            if (!string.IsNullOrEmpty(args.OrderBy))
            {
                // OrderBy is the string expression built by the grid, applied through Radzen's
                // queryable extension.
                filtered = filtered.OrderBy(args.OrderBy);
            }

            // The page is materialized once, so the view models bound to rows stay the same
            // instances until the next load.
            this.GridTotal = filtered.Count();
            // Without a Top the rest of the list after Skip is returned. With 60 filtered entries,
            // Skip 50 and Top 25, the grid gets 10 rows and a total of 60.
            this.GridViewModels = filtered.Skip(args.Skip ?? 0).Take(args.Top ?? this.GridTotal).ToList();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Delete column cell. The button is shown only to users with write rights. It passes the
        /// entry's Nr to OnDelete; the parent performs the deletion.
        /// </summary>
        private RenderFragment<NcFoldersFileEntryViewModel> DeleteTemplate => (vm) =>
            builder =>
            {
                builder.OpenComponent<DisplayIf>(66);
                builder.AddComponentParameter(67, "Show", this.HasWriteRight);
                builder.AddAttribute(68, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudIconButton>(69);
                    content.AddComponentParameter(70, "Icon", DeleteIcon);
                    content.AddComponentParameter(71, "Size", MudBlazor.Size.Small);
                    content.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await this.OnDelete.InvokeAsync(vm.Nr)));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            };

        /// <summary>
        /// File type column cell: the file icon, then download and view buttons for rows with a
        /// file name. Rows with an empty FileName show only the icon.
        /// </summary>
        private RenderFragment<NcFoldersFileEntryViewModel> FileIconTemplate => (vm) => builder =>
        {
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "align-left-center");

            builder.OpenComponent<AntDesign.Image>(75);
            builder.AddComponentParameter(76, "Src", vm.FileIcon);
            builder.AddComponentParameter(77, "Width", "20px");
            builder.AddComponentParameter(78, "Preview", false);
            builder.CloseComponent();

            if (vm.FileName.Length > 0)
            {
                // In WebAssembly the parent handles the download through OnDownload and receives
                // the whole view model. Elsewhere a plain anchor to Downloadlink with the download
                // attribute is used instead.
                if (AppContext.IsWasm)
                {
                    builder.OpenComponent<MudIconButton>(79);
                    builder.AddComponentParameter(80, "Icon", DownloadIcon);
                    builder.AddComponentParameter(81, "Size", MudBlazor.Size.Small);
                    builder.AddComponentParameter(82, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await this.OnDownload.InvokeAsync(vm)));
                    builder.CloseComponent();
                }
                else if (!vm.FileName.EndsWith(".html"))
                {
                    builder.OpenElement(83, "a");
                    builder.AddAttribute(84, "href", vm.Downloadlink);
                    builder.AddAttribute(85, "download");
                    builder.OpenComponent<MudIconButton>(86);
                    builder.AddComponentParameter(87, "Icon", DownloadIcon);
                    builder.AddComponentParameter(88, "Size", MudBlazor.Size.Small);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                // Case-insensitive suffix match against the allowed list, so an entry ".nc"
                // matches "PART.NC". Matching rows get a button that passes Nr to OnOpenViewer.
                if (this.AllowedFileExtensions.Any(ext => vm.FileName.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
                {
                    builder.OpenComponent<MudIconButton>(89);
                    builder.AddComponentParameter(90, "Icon", ViewIcon);
                    builder.AddComponentParameter(91, "Size", MudBlazor.Size.Small);
                    builder.AddComponentParameter(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await this.OnOpenViewer.InvokeAsync(vm.Nr)));
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
        };

        /// <summary>
        /// File name column cell with three mutually exclusive cases: a file, a tool list or a
        /// subfolder. A row with none of these names gets an empty div.
        /// </summary>
        private RenderFragment<NcFoldersFileEntryViewModel> FileNameTemplate => (vm) => builder =>
        {
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "class", "align-left-center");

            if (vm.FileName.Length > 0)
            {
                // An ordinary file name is shown as plain text.
                if (!vm.FileName.EndsWith(".html"))
                {
                    builder.OpenElement(95, "span");
                    builder.AddContent(96, vm.FileName);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(97, "a");
                    builder.AddAttribute(98, "href", "https://" + Path.GetFileNameWithoutExtension(vm.FileName).Replace("__", "/"));
                    builder.AddAttribute(99, "target", "_blank");
                    builder.AddAttribute(100, "rel", "noopener noreferrer");
                    builder.AddContent(101, Path.GetFileNameWithoutExtension(vm.FileName).Replace("__", "/"));
                    builder.CloseElement();
                }
            }
            else if (!string.IsNullOrEmpty(vm.ToolListsName))
            {
                builder.OpenElement(102, "a");
                // Tool list rows link to a relative toollists path built from the row's Nr, opened
                // in a new tab.
                builder.AddAttribute(103, "href", "toollists/" + vm.Nr.ToString());
                builder.AddAttribute(104, "target", "_blank");
                builder.AddContent(105, vm.ToolListsName);
                builder.CloseElement();
            }
            else if (!string.IsNullOrEmpty(vm.NcFolderSubName))
            {
                builder.OpenElement(106, "a");
                builder.AddAttribute(107, "class", "cursor-pointer");
                // Subfolder rows raise OnOpenNcFolder with NcFolderSubNr rather than the row's own
                // Nr, so the parent can navigate into that folder.
                builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await this.OnOpenNcFolder.InvokeAsync(vm.NcFolderSubNr)));
                builder.AddContent(109, vm.NcFolderSubName);
                builder.CloseElement();
            }

            builder.CloseElement();
        };

        /// <summary>
        /// Comment column cell: an inline text field bound straight to the view model of the
        /// current page.
        /// </summary>
        private RenderFragment<NcFoldersFileEntryViewModel> CommentTemplate => (vm) =>
            builder =>
            {
                builder.OpenComponent<MudTextField<string>>(110);
                builder.AddComponentParameter(111, "Value", vm.Comment);
                // Typing only updates the view model in GridViewModels; nothing is persisted at
                // this point.
                builder.AddComponentParameter(112, "ValueChanged", EventCallback.Factory.Create<string>(this, v => vm.Comment = v));
                builder.AddComponentParameter(113, "Variant", MudBlazor.Variant.Text);
                // On every blur, changed or not, the whole view model is passed to OnSaveComment,
                // and the parent does the saving.
                builder.AddComponentParameter(114, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, async _ => await this.OnSaveComment.InvokeAsync(vm)));
                builder.AddComponentParameter(115, "Margin", MudBlazor.Margin.Dense);
                builder.CloseComponent();
            };
    }
}
