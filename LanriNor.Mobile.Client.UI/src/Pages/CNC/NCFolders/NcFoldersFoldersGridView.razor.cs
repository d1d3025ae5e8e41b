using ErrorOr;
using Radzen;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Cnc;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.NCFolders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Microsoft.AspNetCore.Components;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

/// <summary>
/// Code-behind for the NC folders grid page.
/// </summary>
public partial class NcFoldersFoldersGridView : RadzenGridBaseComponent<NcFoldersFoldersGridView, NcFoldersFolderViewModel>
{
    /// <summary>
    /// Constant for the grid data view.
    /// </summary>
    private const int _defaultPageSize = 10;

    /// <summary>
    /// Gets or sets the initial selected NC folder number for preselection after load.
    /// </summary>
    [Parameter]
    public int? InitialSelectedNr { get; set; }

    /// <summary>
    /// Gets or sets the callback invoked when an NC folder entry is selected.
    /// </summary>
    [Parameter, EditorRequired]
    public required EventCallback<NcFoldersFolderViewModel> OnEntrySelected { get; set; }

    /// <summary>
    /// Gets or sets the callback invoked after the grid data load succeeds, passing the observed
    /// machine-type dictionary (machine Nr → name) for the current page of NC folders.
    /// </summary>
    [Parameter]
    public EventCallback<Dictionary<string, string>> OnMachineTypesUpdated { get; set; }

    /// <summary>
    /// Gets or sets the NC API service for fetching machines.
    /// </summary>
    [Inject]
    private ICncApi CncApi { get; set; } = null!;

    /// <summary>
    /// Gets or sets the selected NC folder number.
    /// </summary>
    private int? _selectedNr;

    /// <summary>
    /// Gets the text format for paging summary.
    /// </summary>
    private string PagingSummaryText => $"Page {{0}} of {{1}} ({{2}} items)";

    /// <summary>
    /// Gets or sets the general search value used across all text fields.
    /// </summary>
    [Parameter]
    public string SearchGeneralValue { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the machine type filter value; applied server-side when non-empty.
    /// </summary>
    [Parameter]
    public string MachineFilter { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the NC folder classification filter value; applied server-side when non-empty.
    /// </summary>
    [Parameter]
    public string ClassificationFilter { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the revision filter value; applied as RCState server-side when non-empty.
    /// </summary>
    [Parameter]
    public string RevisionFilter { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the specific section of NC folder where the General Search Value will be applied / searched.
    /// </summary>
    [Parameter]
    public string SearchField { get; set; } = "Filename";

    /// <summary>
    /// Gets or sets the specific section of NC folder where the General Search Value will be applied / searched to.
    /// </summary>
    [Parameter]
    public string SearchFieldValue { get; set; } = string.Empty;

    /// <summary>
    /// Tracks the last search general value to detect user-driven parameter changes in OnParametersSet.
    /// </summary>
    private int _trackSearchGeneral;

    /// <summary>
    /// Tracks the last machine filter value to detect user-driven parameter changes in OnParametersSet.
    /// </summary>
    private int _trackMachineFilter;

    /// <summary>
    /// Tracks the last classification filter value to detect user-driven parameter changes in OnParametersSet.
    /// </summary>
    private int _trackClassificationFilter;

    /// <summary>
    /// Tracks the last revision filter value to detect user-driven parameter changes in OnParametersSet.
    /// </summary>
    private int _trackRevisionFilter;

    /// <summary>
    /// Tracks the last search field value to detect user-driven parameter changes in OnParametersSet.
    /// </summary>
    private int _trackSearchField;

    /// <summary>
    /// Tracks the last search field value text to detect user-driven parameter changes in OnParametersSet.
    /// </summary>
    private int _trackSearchFieldValue;

    /// <summary>
    /// Indicates whether the grid must be reloaded after parameters have changed.
    /// </summary>
    private bool _needGridReload;

    /// <summary>
    /// Cache of NC folder images (nr → base64 image data URL). Populated lazily while loading grid data.
    /// </summary>
    private readonly Dictionary<int, string> _ncImages = [];

    /// <summary>
    /// Indicates whether auto-selection is still pending (first OnParametersSet with data).
    /// </summary>
    private bool _autoSelectPending = true;

    /// <inheritdoc />
    public NcFoldersFoldersGridView() : base() =>
        SettingKey_GridColumnOrder = "ncfolders-folders-grid-state-csharp";

    /// <inheritdoc />
    protected override void OnParametersSet()
    {
        // The base class runs its parameter handling first, so the change checks below see its
        // state.
        base.OnParametersSet();

        // Detect user-driven parameter changes independently of each other.
        _needGridReload |= HasParameterChanged(ref _trackSearchGeneral, SearchGeneralValue);
        _needGridReload |= HasParameterChanged(ref _trackMachineFilter, MachineFilter);
        _needGridReload |= HasParameterChanged(ref _trackClassificationFilter, ClassificationFilter);
        _needGridReload |= HasParameterChanged(ref _trackRevisionFilter, RevisionFilter);
        _needGridReload |= HasParameterChanged(ref _trackSearchField, SearchField);
        _needGridReload |= HasParameterChanged(ref _trackSearchFieldValue, SearchFieldValue);

        // Before the grid exists there is nothing to reload. The flag is dropped here; the grid's
        // first data load already reads the current filter values.
        if (_needGridReload && !IsGridInitialized)
        {
            _needGridReload = false;
        }
    }

    /// <inheritdoc />
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Layout and saved settings load only once. The grid markup is rendered only when
        // IsGridInitialized is true, so its first LoadData happens after this step.
        if (firstRender)
        {
            var result = await LoadingState.DoExecuteAsync(async () =>
                await (await InitializeGridLayoutAsync())
                .ThenAsync(async _ => await LoadMySettingsAsync()));
            // A failed initialization is only logged. The page stays up, and the grid markup
            // appears only if IsGridInitialized became true.
            result.SwitchFirst(
                _ => { },
                error => LogError($"An error occurred while initializing the NC folders grid: {error.Description}"));
            // Needed because this runs after a render. Without it the grid markup would not appear
            // until some later render.
            StateHasChanged();
        }
        else if (_needGridReload)
        {
            // Cleared before the reload so that a render during the reload does not start a second
            // one.
            _needGridReload = false;
            // Null-conditional because DataGrid is unset when initialization failed and the grid
            // markup was never rendered.
            DataGrid?.Reload();
        }
    }

    /// <summary>
    /// Initializes the columns for the grid.
    /// Single Name column holds a template that renders the full card UI (image + info fields).
    /// No column sorting/filtering — cards are displayed in a flex-wrap grid.
    /// </summary>
    protected override void InitializeColumns()
    {
        // Grid field names map one to one onto the OData property names.
        GridFieldNameODataMappings = new Dictionary<string, string> {
            { "Nr", "Nr" },
            { "Name", "Name" },
            { "Descript1", "Descript1" },
            { "Descript2", "Descript2" },
            { "Descript3", "Descript3" },
        };

        // A single templated column renders each row as a whole card. Sorting, filtering,
        // reordering and the column picker are all turned off for it.
        GridSettings = new RadzenGridSettings {
            Columns = new Dictionary<string, RadzenColumnSettings> {
                {
                    "Name", new RadzenColumnSettings<NcFoldersFolderViewModel> {
                        Property = "Name",
                        OrderIndex = 0,
                        Visible = true,
                        HasTemplate = true,
                        Template = FolderCardTemplate,
                        Sortable = false,
                        Filterable = false,
                        Reorderable = false,
                        Pickable = false,
                    }
                },
            }
        };

        // An empty title keeps the card column without a header caption.
        GridColumTitles = new Dictionary<string, string>() {
            { "Name", string.Empty },
        };
    }

    /// <summary>
    /// Loads the grid data based on the current grid state.
    /// </summary>
    /// <param name="args">The grid data load args.</param>
    protected override async Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        await LoadingState.DoExecuteAsync(async () =>
        {
            // Machine, classification and general search go into the OData $filter. Revision and
            // file name go into the separate NcFolderRequest.
            var filter = BuildFilter();

            NcFolderRequest? search = null;

            if (!string.IsNullOrWhiteSpace(RevisionFilter))
            {
                // short.Parse throws on text that is not a number or is out of the Int16 range, so
                // RevisionFilter must hold a plain integer.
                search = new NcFolderRequest { RCState = short.Parse(RevisionFilter) };
            }

            if (!string.IsNullOrWhiteSpace(SearchField) && !string.IsNullOrWhiteSpace(SearchFieldValue))
            {
                switch (SearchField)
                {
                    case "Filename":
                        // "??=" keeps a request already created for the revision filter, so
                        // RCState and FileName can both be sent.
                        search ??= new NcFolderRequest();
                        search.FileName = SearchFieldValue;
                        break;
                    case "Identification":
                        // A value that is not an integer adds no condition, so the search field
                        // has no effect for that input.
                        if (int.TryParse(SearchFieldValue, out int nr))
                        {
                            var searchProp = $"Nr eq {nr}";
                            // The new condition is joined to the existing filter with "and", so it
                            // narrows the matches further.
                            filter = filter != null ? $"({filter}) and {searchProp}" : searchProp;
                        }
                        break;
                    case "Partsnumber":
                        // The user text is escaped before it goes into the quoted literal, for
                        // example "A'1" becomes "A''1".
                        var searchDescript1 = $"contains(Descript1,'{EscapeODataLiteral(SearchFieldValue)}')";
                        filter = filter != null ? $"({filter}) and {searchDescript1}" : searchDescript1;
                        break;
                    case "Info1":
                        var searchInfo1 = $"contains(Info1,'{EscapeODataLiteral(SearchFieldValue)}')";
                        filter = filter != null ? $"({filter}) and {searchInfo1}" : searchInfo1;
                        break;
                    case "Info2":
                        var searchInfo2 = $"contains(Info2,'{EscapeODataLiteral(SearchFieldValue)}')";
                        filter = filter != null ? $"({filter}) and {searchInfo2}" : searchInfo2;
                        break;
                    case "Info3":
                        var searchInfo3 = $"contains(Info3,'{EscapeODataLiteral(SearchFieldValue)}')";
                        filter = filter != null ? $"({filter}) and {searchInfo3}" : searchInfo3;
                        break;
                    case "Info4":
                        var searchInfo4 = $"contains(Info4,'{EscapeODataLiteral(SearchFieldValue)}')";
                        filter = filter != null ? $"({filter}) and {searchInfo4}" : searchInfo4;
                        break;
                }
            }

            // Expand must include NcmachineNrNavigation, because the loop below reads it for every
            // folder.
            var request = new ODataRequest
            {
                // Select must include: Nr, Name (card header/title),
                // Descript1/2/3 (art number, description, material),
                // Picture, all plain display fields, and FolderStatus.
                Select = "Nr,Name,No,RelDir,Descript1,Descript2,Descript3,Info1,Info2,Info3,Info4,Rem,NcmachineNr,NcfolderStatusNr,Picture,DrawingIdx,WorkSeq,DateInserted,UserIdinserted,DateModified,UserIdmodified,DummyTs",
                Expand = "NcfolderStatusNrNavigation($select=Nr,Descript),NcmachineNrNavigation($select=Nr,Name),Rcncfolders",
                Filter = filter,
                Skip = args.Skip ?? 0,
                Top = args.Top ?? _defaultPageSize,
                Count = true
            };

            // A null search sends no extra request criteria beyond the OData query.
            var queryResult = await CncApi.GetNCFoldersAsync(request, search, CancellationToken);

            var result = await queryResult.ThenAsync(async (queryResult) =>
            {
                // Convert.ToInt32 throws if the reported total exceeds Int32.MaxValue.
                GridTotal = Convert.ToInt32(queryResult.Count);
                List<NcFoldersFolderViewModel> viewModels = [];

                // Collect observed machine types (Nr → Name) for passing back to the caller.
                var observedMachineTypes = new Dictionary<string, string>();

                // Load folder images.
                foreach (var folder in queryResult.Value)
                {
                    // Keyed by machine Nr as a string. Several folders on the same machine just
                    // overwrite the same entry with the same name.
                    observedMachineTypes[folder.NcmachineNrNavigation.Nr.ToString()] = folder.NcmachineNrNavigation.Name;

                    var vm = folder.ToViewModel();

                    // Lazily load the folder image once per Nr; cache the base64 string.
                    if (!_ncImages.ContainsKey(folder.Nr))
                    {
                        // Images are requested at 500 by 500 and fetched at most once per Nr for
                        // the lifetime of this component.
                        var imageResult = await CncApi.GetNCFolderImageAsync(folder.Nr, 500, 500, CancellationToken);
                        imageResult.ThenDo(imageResult => _ncImages[folder.Nr] = $"data:image/jpeg;base64,{imageResult}")
                            .Else(errors =>
                            {
                                // Only the first error is inspected.
                                if (errors[0].Type != ErrorType.NotFound)
                                {
                                    LogWarning($"An error occurred while loading NC Folder image: {errors[0].Description}");
                                    // Other errors are not cached, so the image is requested again
                                    // on the next load.
                                }
                                else
                                {
                                    // A missing image is cached as an empty string, so it is not
                                    // requested again.
                                    _ncImages[folder.Nr] = string.Empty;
                                }

                                return errors;
                            });
                    }

                    // A folder whose image failed to load gets an empty URL.
                    vm.ImageUrl = _ncImages.GetValueOrDefault(folder.Nr, string.Empty);

                    viewModels.Add(vm);

                    // An image error does not stop the loop, so every folder of the page is
                    // still shown.
                }

                // Replaces the whole list, so the grid shows only the current page.
                GridViewModels = viewModels;

                // Notify parent of the machine-type dictionary observed in the current page data.
                if (OnMachineTypesUpdated.HasDelegate)
                {
                    // The parent receives the machines seen on this page only, not those of all
                    // matching folders.
                    await OnMachineTypesUpdated.InvokeAsync(observedMachineTypes);
                }

                // Auto-select: prefer InitialSelectedNr, otherwise first item; once only.
                if (_autoSelectPending && viewModels.Any())
                {
                    // Runs only on the first load that returns data. Later loads, such as paging
                    // or filtering, never change the selection on their own.
                    NcFoldersFolderViewModel? toSelect = null;
                    if (_autoSelectPending && InitialSelectedNr.HasValue)
                    {
                        // If InitialSelectedNr is not on the loaded page, the first card is
                        // selected instead.
                        toSelect = viewModels.FirstOrDefault(x => x.Nr == InitialSelectedNr.Value)
                            ?? viewModels.First();
                    }
                    else if (_autoSelectPending)
                    {
                        toSelect = viewModels.First();
                    }

                    if (toSelect is not null)
                    {
                        // Cleared before the callback, so a reload triggered by the parent cannot
                        // auto-select a second time.
                        _autoSelectPending = false;
                        await SelectEntryAsync(toSelect);
                    }
                }

                return Result.Success;
            });

            // Load errors are logged and passed back to DoExecuteAsync. GridViewModels keeps its
            // previous content.
            return result.Else(errors =>
            {
                LogError($"An error occurred while loading NC Folders: {errors[0].Description}");

                return errors;
            });
        });
    }

    /// <summary>
    /// Builds the filter based on the general search value and the individual search members.
    /// </summary>
    private string? BuildFilter()
    {
        // Combine dropdowns as AND conditions before applying the OR-based general search.
        string? combinedFilter = null;

        // MachineFilter is always numeric (derived from the machine path index selected via combobox).
        if (!string.IsNullOrWhiteSpace(MachineFilter))
        {
            // Inserted without quotes or escaping, so the value must be numeric. Classification
            // below follows the same rule.
            combinedFilter = $"NcmachineNrNavigation/Nr eq {MachineFilter}";
        }

        if (!string.IsNullOrWhiteSpace(ClassificationFilter))
        {
            var classFilter = $"NcfolderStatusNrNavigation/Nr eq {ClassificationFilter}";
            // Machine and classification must both match. For example, machine 3 and class 2 give
            // "NcmachineNrNavigation/Nr eq 3 and NcfolderStatusNrNavigation/Nr eq 2".
            combinedFilter = combinedFilter != null ? $"{combinedFilter} and {classFilter}" : classFilter;
        }

        if (!string.IsNullOrWhiteSpace(SearchGeneralValue))
        {
            // Doubling single quotes follows the OData string literal rule, so "O'Neil" is sent as
            // 'O''Neil'.
            var searchValue = EscapeODataLiteral(SearchGeneralValue);
            var generalFilter = $"contains(Name,'{searchValue}')" +
                    $" or contains(RelDir,'{searchValue}')" +
                    $" or contains(Descript1,'{searchValue}')" +
                    $" or contains(Descript2,'{searchValue}')" +
                    $" or contains(Descript3,'{searchValue}')" +
                    $" or contains(Info1,'{searchValue}')" +
                    $" or contains(Info2,'{searchValue}')" +
                    $" or contains(Info3,'{searchValue}')" +
                    $" or contains(Info4,'{searchValue}')" +
                    $" or contains(Rem,'{searchValue}')";
            // The general search is appended with "and", after the "and" group built above.
            combinedFilter = combinedFilter != null ? $"{combinedFilter} and ({generalFilter})" : generalFilter;
        }

        // Null when no filter value is set, which sends the request without a $filter.
        return combinedFilter;
    }

    /// <summary>
    /// Escapes a value for use inside a single-quoted OData string literal.
    /// </summary>
    private static string EscapeODataLiteral(string value) => value.Replace("'", "''");

    /// <summary>
    /// Handles folder card selection: sets the selected state, fires the callback, and re-renders.
    /// </summary>
    private async Task SelectEntryAsync(NcFoldersFolderViewModel vm)
    {
        // The card highlight reads _selectedNr, so it must be set before the re-render below.
        _selectedNr = vm.Nr;
        // Awaited, so the parent handles the selection before this component re-renders.
        await OnEntrySelected.InvokeAsync(vm);
        // Needed because the call can come from a data load rather than a UI event, and the
        // highlighted card must update either way.
        StateHasChanged();
    }

    /// <summary>
    /// Gets the template for the folder card — renders the folder image + folder details in a styled card.
    /// </summary>
    private RenderFragment<NcFoldersFolderViewModel> FolderCardTemplate => vm => builder =>
    {
        // Sequence numbers are fixed per call site, so Blazor's diff can match elements between
        // renders. They must stay unique within the fragment and must not be computed at runtime.
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "nf-folder-card");
        // Only the card whose Nr equals _selectedNr is highlighted.
        builder.AddAttribute(29, "style", $"background: {(_selectedNr == vm.Nr ? "lightblue" : "none")}");

        // Left: folder image
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "nf-folder-card-image");
        builder.OpenComponent<AntDesign.Image>(32);
        // The image is read from the cache, not from vm.ImageUrl, so an image cached after the
        // view model was built still shows.
        builder.AddComponentParameter(33, nameof(AntDesign.Image.Src), _ncImages.GetValueOrDefault(vm.Nr, string.Empty));
        builder.AddComponentParameter(34, nameof(AntDesign.Image.Width), "5vw");
        builder.AddComponentParameter(35, nameof(AntDesign.Image.Preview), false);
        builder.CloseComponent();
        builder.CloseElement(); // nf-folder-card-image
        builder.AddMarkupContent(36, "\n            ");

        // Right: fields as clickable text lines
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "nf-folder-card-text");
        builder.OpenComponent<MudBlazor.MudButton>(39);
        // The lambda captures this card's view model, so a click selects exactly the folder it
        // shows.
        builder.AddComponentParameter(40, nameof(MudBlazor.MudButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
        {
            await SelectEntryAsync(vm);
        }));
        builder.AddComponentParameter(41, nameof(MudBlazor.MudButton.FullWidth), true);
        builder.AddComponentParameter(42, nameof(MudBlazor.MudButton.Variant), MudBlazor.Variant.Text);
        builder.AddComponentParameter(43, nameof(MudBlazor.MudButton.Style), "height:100%; text-align:left; padding: 2px 4px;");

        // ChildContent is passed as an attribute holding a RenderFragment, which is how a
        // component's child content is supplied through the builder.
        builder.AddAttribute(44, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenElement(45, "div");
            contentBuilder.AddAttribute(46, "style", "width:100%;flex-direction:column");
            contentBuilder.AddAttribute(47, "class", "align-center-center");

            // Name
            contentBuilder.OpenElement(48, "p");
            contentBuilder.AddAttribute(49, "class", "wtm-no-wrap-text nf-nclist-item-text");
            // The title attribute shows the full text on hover, because the line itself does not
            // wrap.
            contentBuilder.AddAttribute(50, "title", vm.Name);
            contentBuilder.OpenElement(51, "strong");
            contentBuilder.AddContent(52, vm.Name);
            contentBuilder.CloseElement();
            contentBuilder.CloseElement();
            // Art number (Descript1)
            contentBuilder.AddMarkupContent(53, "\n                        ");
            contentBuilder.OpenElement(54, "p");
            contentBuilder.AddAttribute(55, "class", "wtm-no-wrap-text nf-nclist-item-text");
            contentBuilder.AddAttribute(56, "title", vm.Descript1);
            contentBuilder.AddContent(57, vm.Descript1);
            contentBuilder.CloseElement();
            // Description (Descript2)
            contentBuilder.AddMarkupContent(58, "\n                        ");
            contentBuilder.OpenElement(59, "p");
            contentBuilder.AddAttribute(60, "class", "wtm-no-wrap-text nf-nclist-item-text");
            contentBuilder.AddAttribute(61, "title", vm.Descript2);
            contentBuilder.AddContent(62, vm.Descript2);
            contentBuilder.CloseElement();
            // Material (Descript3)
            contentBuilder.AddMarkupContent(63, "\n                        ");
            contentBuilder.OpenElement(64, "p");
            contentBuilder.AddAttribute(65, "class", "wtm-no-wrap-text nf-nclist-item-text");
            contentBuilder.AddAttribute(66, "title", vm.Descript3);
            contentBuilder.AddContent(67, vm.Descript3);
            contentBuilder.CloseElement();

            contentBuilder.CloseElement(); // flex col
        }));
        builder.CloseComponent();
        builder.CloseElement(); // nf-folder-card-text
        builder.CloseElement(); // nf-folder-card
    };
}
