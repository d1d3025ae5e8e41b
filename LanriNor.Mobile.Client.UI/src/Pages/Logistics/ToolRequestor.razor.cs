/*
 * Renders a page where a user picks a target location, collects components and assemblies into a
 * request list through two search dialogs, and submits that list as a tool request. After the
 * first render the page loads NC folders and uses their names as suggestions for the target
 * location. Each dialog hands back a Part or Tool, which AddComponent or AddAssembly merges into
 * _requestedList. The grid shows that same list instance and is told to reload after each change.
 * RequestTool loads the stored tool-request list from system config, appends one entry built from
 * the form, saves the whole list back, and clears the form only after a successful save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Cnc;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

[Route("/toolrequestor")]
public class ToolRequestor : WtComponentBase
{
    /// <summary>
    /// Bound to the autocomplete; while it is empty the request button stays disabled.
    /// </summary>
    private string _targetLocation = string.Empty;
    private string _notes = string.Empty;
    /// <summary>
    /// Suggestions for the target location, filled from NC folder names and filtered by
    /// SearchLocationsAsync.
    /// </summary>
    private List<string> _locationOptions = [];
    /// <summary>
    /// Pending request rows, at most one per Nr and Type pair. The grid receives this same
    /// instance, so in-place changes need a grid reload to show.
    /// </summary>
    private List<RequestedEntry> _requestedList = [];
    /// <summary>
    /// Holds the result of the last successful NC folder query. It starts empty, so the loop after
    /// a failed first load adds nothing.
    /// </summary>
    private IEnumerable<Ncfolder> _ncList = new List<Ncfolder>();

    private const string GridParentId = "toolRequestorGridParent";
    /// <summary>
    /// Stays null until the reference capture runs during rendering, which is why every call on it
    /// uses the null-conditional operator.
    /// </summary>
    private ToolRequestorGridView? _requestorGrid;
    /// <summary>
    /// While true, the component search dialog is part of the render tree;
    /// HandleComponentsModalClose removes it again.
    /// </summary>
    private bool _showComponentsModal;
    private bool _showAssembliesModal;

    [Inject]
    private PagePathService PagePathService { get; set; } = default!;

    [Inject]
    private IWtCoreApi WtCoreApi { get; set; } = default!;

    [Inject]
    private ICncApi CncApi { get; set; } = default!;
    [Inject]
    private IConfigApi ConfigApi { get; set; } = default!;

    /// <summary>
    /// Loading runs only on the first render and after the site check. If
    /// LoadCurrentSiteFromLocalStorageAsync reports failure, neither the page path nor the location
    /// list is set.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            var connectionSuccesful = await LoadCurrentSiteFromLocalStorageAsync();
            if (!connectionSuccesful)
            {
                return;
            }
            
            PagePathService.SetPathData(
                pageTitle: "Logistics / Tool Requestor /",
                pageIconColors: "4e1a831a0e10b84fe3fb28e4c5ed8c6b395cefae");

            // Runs last because it re-renders the page through StateHasChanged once the locations
            // are filled.
            await LoadMachineTypesAsync();
        }
    }

    /// <summary>
    /// Filters in memory and wraps the result in a completed task to fit the autocomplete's async
    /// search signature.
    /// </summary>
    private Task<IEnumerable<string>> SearchLocationsAsync(string value, CancellationToken ct)
    {
        // An empty or null search text returns every loaded location.
        if (string.IsNullOrEmpty(value))
            return Task.FromResult<IEnumerable<string>>(_locationOptions);

        // Matching is a case-insensitive substring test, so "mill" matches "Milling-02".
        return Task.FromResult<IEnumerable<string>>(_locationOptions.Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase)));
    }

    /// <summary>
    /// Fetches NC folders with the listed columns and appends each folder's Name to the location
    /// suggestions.
    /// </summary>
    private async Task LoadMachineTypesAsync()
    {
        var request = new ODataRequest
        {
            Select = "Nr,Name,No,RelDir,Descript1,Descript2,Descript3,Info1,Info2,Info3,Info4,Rem,NcmachineNr,NcfolderStatusNr,WorkSeq,DateInserted,UserIdinserted,DateModified,UserIdmodified",
            Count = true
        };

        await CncApi.GetNCFoldersAsync(
                request,
                null,
                CancellationToken)
            .ThenDo(queryResult =>
            {
                // On success the query's rows replace _ncList.
                _ncList = queryResult.Value;
            })
            .Else(errors =>
            {
                // On failure only the first error's description is logged, and _ncList keeps its
                // previous contents.
                LogError($"An error occured while loading NC Folders: {errors[0].Description}");
                return errors;
            });

        foreach (var machine in _ncList)
        {
            _locationOptions.Add(machine.Name);
        }

        // Needed because this runs from OnAfterRenderAsync, where no re-render follows on its own.
        StateHasChanged();
    }

    private async Task RequestTool()
    {
        var toolRequests = new ToolRequestList();

        // This is a read-modify-write of the whole shared list: the stored entries are loaded, one
        // entry is appended, and the full list is saved back under the same key. If no list is
        // stored yet, only the new entry is written; any other load failure stops the request.
        var result = await ConfigApi.GetSystemConfigAsync<List<ToolRequestEntry>>(ToolRequestsKey);

        if(!result.IsError)
        {
            toolRequests.Entries = result.Value;
        }
        else if (result.FirstError.Type != ErrorType.NotFound)
        {
            LogError($"An error occured while loading tool requests: {result.FirstError.Description}");
            return;
        }

        // Each grid row is copied into a RequestList. Type "Assembly" maps to the Assembly kind
        // and any other text maps to Component, so a row typed "Component" with Nr 42 and Amount 3
        // becomes a Component request for Nr 42, amount 3.
        var requests = new List<RequestList>();
        foreach(var request in _requestedList)
        {
            requests.Add(new RequestList { Amount =  request.Amount, Nr = request.Nr,
                Type = request.Type == "Assembly" ? ToolRequestEntryTypes.Assembly :  ToolRequestEntryTypes.Component
            });
        }
        // A fresh Guid per submission keeps two requests with identical contents distinguishable
        // in the stored list.
        var tr = new ToolRequestEntry
        {
            Id = Guid.NewGuid(),
            TargetLocation = _targetLocation,
            Notes = _notes,
            StoredRequests = requests
        };
        toolRequests.Entries.Add(tr);

        // The info message and the form reset below run only when the store accepted the list.
        var saveResult = await ConfigApi.SaveSystemConfigAsync(ToolRequestsKey, new CreateUpdateConfigRequest(toolRequests.Entries), CancellationToken);
        if (saveResult.IsError)
        {
            LogError($"An error occured while saving tool requests: {saveResult.FirstError.Description}");
            return;
        }

        // This line and the reset steps after it are reached only past the save check above.
        LogInfo(Localize![Translations.Toolrequestor_ToolRequested_Text]);
        _targetLocation = string.Empty;
        _notes = string.Empty;
        // Clearing the list and the target location re-disables the request button on the next
        // render.
        _requestedList.Clear();
        _requestorGrid?.Reload();
    }

    private void ShowSearchComponents()
    {
        _showComponentsModal = true;
    }

    private void ShowSearchAssemblies()
    {
        _showAssembliesModal = true;
    }

    /// <summary>
    /// The same key is used for both the load and the save in RequestTool, so both always address
    /// one shared stored list.
    /// </summary>
    public const string ToolRequestsKey = "tool-requests-list";

    /// <summary>
    /// Adds a part picked in the component dialog. Adding part Nr 42 twice yields one Component row
    /// with Amount 2, while an assembly with Nr 42 stays a separate row.
    /// </summary>
    private void AddComponent(Part part)
    {
        foreach (var entry in _requestedList)
        {
            // Entries are matched by Nr and Type, so only an existing component row is raised.
            if (entry.Nr == part.Nr && entry.Type == "Component")
            {
                entry.Amount++;
                _requestorGrid?.Reload();
                return;
            }
        }
        // Image takes the part's Adapt value, or empty text when that is null.
        var newEntry = new RequestedEntry
        {
            Nr = part.Nr,
            Image = part.Adapt ?? string.Empty,
            Type = "Component",
            Description = part.Descript,
            Amount = 1
        };
        _requestedList.Add(newEntry);
        _requestorGrid?.Reload();
    }

    /// <summary>
    /// Mirrors AddComponent for tools from the assembly dialog, keyed on Nr with Type "Assembly".
    /// </summary>
    private void AddAssembly(Tool tool)
    {
        foreach (var entry in _requestedList)
        {
            // The match is on Nr and Type, so only an existing assembly row is raised.
            if (entry.Nr == tool.Nr && entry.Type == "Assembly")
            {
                entry.Amount++;
                _requestorGrid?.Reload();
                return;
            }
        }

        // Image takes the tool's Msign value, or empty text when that is null.
        var newEntry = new RequestedEntry
        {
            Nr = tool.Nr,
            Image = tool.Msign ?? string.Empty,
            Type = "Assembly",
            Description = tool.Descript,
            Amount = 1
        };
        _requestedList.Add(newEntry);
        _requestorGrid?.Reload();
    }

    /// <summary>
    /// Removal is by reference, which works because the grid hands back objects from this same
    /// list.
    /// </summary>
    private void RemoveEntry(RequestedEntry entry)
    {
        _requestedList.Remove(entry);
        _requestorGrid?.Reload();
    }

    private void HandleComponentsModalClose()
    {
        _showComponentsModal = false;
    }

    private void HandleAssembliesModalClose()
    {
        _showAssembliesModal = false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor can diff renders. A new element needs its own
    /// unused number rather than a renumbering of the others.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, "Tool requestor - LanriNor Mobile");
        }));
        builder.CloseComponent();
        // Inline styles for the layout classes used below; the content row height is the viewport
        // minus 12rem.
        builder.AddMarkupContent(3, "<style>.wtr-toolbar-row,.wtr-toolbar-buttons-group,.wtr-dialog-search-row{display:flex;flex-wrap:wrap;gap:.5rem;align-items:flex-end;margin:.5rem 0}.wtr-field-group{width:16rem}.wtr-content-row{height:calc(100vh - 12rem)}.wtr-dialog-grid-row{height:50vh}</style>");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "wtr-main-layout");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "wtr-toolbar-row");

        // Target location
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "wtr-field-group");
        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.body2);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(label =>
        {
            label.AddContent(13, Localize![Translations.Toolrequestor_TargetLocation_Text].Value);
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudTooltip>(15);
        builder.AddComponentParameter(16, "Text", Localize![Translations.Toolrequestor_TargetLocation_Text].Value);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudAutocomplete<string>>(18);
            tooltip.AddComponentParameter(19, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<string>>>(SearchLocationsAsync));
            tooltip.AddComponentParameter(20, "Placeholder", Localize![Translations.Toolrequestor_TargetLocation_Text].Value);
            tooltip.AddComponentParameter(21, "Variant", Variant.Outlined);
            tooltip.AddComponentParameter(22, "Margin", Margin.Dense);
            tooltip.AddComponentParameter(23, "Clearable", true);
            tooltip.AddComponentParameter(24, "ResetValueOnEmptyText", true);
            tooltip.AddComponentParameter(25, "Value", _targetLocation);
            // Because the callback is created with this component as receiver, the page re-renders
            // after each change, which re-evaluates the request button's Disabled state.
            tooltip.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _targetLocation = value));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Notes
        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "wtr-field-group");
        builder.OpenComponent<MudText>(30);
        builder.AddComponentParameter(31, "Typo", Typo.body2);
        builder.AddAttribute(32, "ChildContent", (RenderFragment)(label =>
        {
            label.AddContent(33, Localize![Translations.Toolrequestor_Notes_Text].Value);
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudTooltip>(35);
        builder.AddComponentParameter(36, "Text", Localize![Translations.Toolrequestor_Notes_Text].Value);
        builder.AddAttribute(37, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudTextField<string>>(38);
            tooltip.AddComponentParameter(39, "Placeholder", Localize![Translations.Toolrequestor_Notes_Text].Value);
            tooltip.AddComponentParameter(40, "Clearable", true);
            // Immediate pushes each keystroke into _notes instead of waiting for the field to lose
            // focus.
            tooltip.AddComponentParameter(41, "Immediate", true);
            tooltip.AddComponentParameter(42, "Variant", Variant.Outlined);
            tooltip.AddComponentParameter(43, "Margin", Margin.Dense);
            tooltip.AddComponentParameter(44, "Value", _notes);
            tooltip.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _notes = value));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Search buttons
        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "wtr-toolbar-buttons-group");
        builder.OpenComponent<MudButton>(49);
        builder.AddComponentParameter(50, "Variant", Variant.Filled);
        builder.AddComponentParameter(51, "Color", Color.Primary);
        builder.AddComponentParameter(52, "StartIcon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
        builder.AddComponentParameter(53, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowSearchComponents));
        builder.AddAttribute(54, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(55, Localize![Translations.Toolrequestor_SearchComponents_Button].Value);
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudButton>(57);
        builder.AddComponentParameter(58, "Variant", Variant.Filled);
        builder.AddComponentParameter(59, "Color", Color.Primary);
        builder.AddComponentParameter(60, "StartIcon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
        builder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowSearchAssemblies));
        builder.AddAttribute(62, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(63, Localize![Translations.Toolrequestor_SearchAssemblies_Button].Value);
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Request button
        builder.OpenComponent<MudButton>(65);
        builder.AddComponentParameter(66, "Variant", Variant.Filled);
        builder.AddComponentParameter(67, "Color", Color.Primary);
        builder.AddComponentParameter(68, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RequestTool));
        // The button is disabled when there is no target location or no row; for example, a
        // location with zero rows stays disabled.
        builder.AddComponentParameter(69, "Disabled", string.IsNullOrEmpty(_targetLocation) || !(_requestedList.Count > 0));
        builder.AddAttribute(70, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(71, Localize![Translations.Toolrequestor_RequestTool_Button].Value);
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Requested entries grid
        builder.OpenElement(73, "div");
        // The same constant feeds this id and the grid's GridParentId parameter, keeping the two
        // values matched.
        builder.AddAttribute(74, "id", GridParentId);
        builder.AddAttribute(75, "class", "wtr-content-row");
        builder.OpenComponent<ToolRequestorGridView>(76);
        builder.AddComponentParameter(77, "GridParentId", GridParentId);
        // Passes the live list rather than a copy, so edits made in AddComponent, AddAssembly and
        // RemoveEntry are what the grid shows after Reload.
        builder.AddComponentParameter(78, "RequestedList", (IList<RequestedEntry>)_requestedList);
        builder.AddComponentParameter(79, "OnRemoveEntry", EventCallback.Factory.Create<RequestedEntry>(this, RemoveEntry));
        builder.AddComponentReferenceCapture(80, value => _requestorGrid = (ToolRequestorGridView)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();

        // The dialog exists only while its flag is set; its OnClose callback clears the flag and
        // removes it on the next render.
        if (_showComponentsModal)
        {
            builder.OpenComponent<ToolRequestorSearchComponentsModal>(81);
            builder.AddComponentParameter(82, "OnAddComponent", EventCallback.Factory.Create<Part>(this, AddComponent));
            builder.AddComponentParameter(83, "OnClose", EventCallback.Factory.Create(this, HandleComponentsModalClose));
            builder.CloseComponent();
        }

        if (_showAssembliesModal)
        {
            builder.OpenComponent<ToolRequestorSearchAssembliesModal>(84);
            builder.AddComponentParameter(85, "OnAddAssembly", EventCallback.Factory.Create<Tool>(this, AddAssembly));
            builder.AddComponentParameter(86, "OnClose", EventCallback.Factory.Create(this, HandleAssembliesModalClose));
            builder.CloseComponent();
        }
    }
}

/// <summary>
/// One pending row in the request grid. Type holds "Component" or "Assembly" as set by this page,
/// and Amount counts how often the same item was added.
/// </summary>
public class RequestedEntry
{
    public int Nr { get; set; }
    public string Image { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public int Amount { get; set; }
}

/// <summary>
/// Groups a target location and notes with a list of requested rows.
/// </summary>
public class ToolRequest
{
    public string TargetLocation { get; set; } = string.Empty;
    public string Notes { get; set; } = string.Empty;
    public List<RequestedEntry> Requests { get; set; } = [];
}
