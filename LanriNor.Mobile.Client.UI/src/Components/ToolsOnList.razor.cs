/*
 * Shows an icon button that, when clicked, checks the Tools right, loads one tool list by its
 * number and then the tools it references, and opens a dialog with those tools in a grid. The two
 * loaders share state: the first stores the list in _toollist, and the second reads that list's
 * entries to build its filter, so they must run in that order. The loaded tools are mapped to view
 * models. Each row's status code is replaced by a localized resource key, and a PNG data URI is
 * attached when a picture can be fetched. The dialog exists in the render tree only while
 * _showToolsOnList is true, and closing it resets that flag.
 */
using System.Threading;

using ErrorOr;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using MudBlazor;

using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Features.States;
using LanriNor.Mobile.Client.UI.Models.Toollists;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Client.UI.Components;

/// <summary>
/// Component that loads a tool list and its tools, replaces each row's status code
/// with its localized resource key, fetches tool pictures and shows the tools in a dialog.
/// </summary>
public class ToolsOnList : ComponentBase
{
    [Inject] private IApplicationSecurity ApplicationSecurity { get; set; } = null!;

    [Inject] private IToolsApi ToolsApi { get; set; } = null!;

    [Inject] protected GeneralLoadingState LoadingState { get; set; } = null!;

    [Inject] protected IStringLocalizer<Translations> Localize { get; set; } = null!;

    [Inject] protected ISnackbar Snackbar { get; init; } = null!;

    [Parameter] public int Nr { get; set; }

    private CancellationTokenSource? _cancellationTokenSource;

    /// <summary>
    /// Created on first access and then reused, so every request this component makes shares one
    /// token source.
    /// </summary>
    protected CancellationToken CancellationToken => (_cancellationTokenSource ??= new CancellationTokenSource()).Token;

    /// <summary>
    /// Replaced as a whole after each successful tools load and passed to the grid as its Tools
    /// parameter.
    /// </summary>
    private List<ToolsOnListViewModel> _tools = [];

    /// <summary>Dialog title text: tool list ident followed by description.</summary>
    private string _title = string.Empty;

    /// <summary>Maps tool status codes (1-4) to their localized resource keys.</summary>
    private readonly Dictionary<string, string> _statusDictionary = new()
    {
        ["1"] = Translations.Status_Editable_Text,
        ["2"] = Translations.Status_Released_Text,
        ["3"] = Translations.Status_Locked_Text,
        ["4"] = Translations.Status_Archived_Text,
    };

    /// <summary>
    /// Loads both lists in sequence (tool list first to resolve <see cref="_title"/>,
    /// then tool details), then opens the modal.
    /// </summary>
    private async Task ShowToolsOnList()
    {
        // Must finish first, because GetAssembliesAsync builds its filter from the entries stored
        // in _toollist.
        await GetToolListAsync();
        await GetAssembliesAsync();

        // Without the Tools right, or when no list matches, _toollist stays null and the title
        // keeps its previous value, which is empty on the first open.
        if (_toollist != null)
        {
            // For example, Ident "TL1" and Descript "Drills" give the localized placeholder
            // followed by ": TL1 / Drills".
            _title = Localize[Translations.ToolLists_Name_Placeholder] + ": " + _toollist.Ident + " / " + _toollist.Descript;
        }

        _showToolsOnList = true;
        // Needed so the dialog branch in BuildRenderTree is rendered once the flag is set.
        StateHasChanged();
    }

    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree while the dialog is rendered.
    /// </summary>
    private MudDialog? _dialog;

    private bool _showToolsOnList = false;

    /// <summary>Closes the modal without persisting anything.</summary>
    private void HandleToolsOnListModalCancel()
    {
        // The close task is not awaited; clearing the flag removes the dialog on the next render.
        _ = _dialog?.CloseAsync();
        _showToolsOnList = false;
    }

    private ToolLists? _toollist;

    /// <summary>
    /// Fetches the <see cref="ToolLists"/> record for <see cref="Nr"/> including its
    /// item list, and stores it in <see cref="_toollist"/>.
    /// </summary>
    private async Task GetToolListAsync()
    {
        // Without this right nothing is fetched, and _toollist keeps whatever it held before.
        if (!ApplicationSecurity.OneOf(WtRight.Tools))
        {
            return;
        }

        _ = await LoadingState.DoExecuteAsync(async () =>
        {
            // For Nr 7 the filter is "nr eq 7"; the toolList expansion loads the entries that
            // GetAssembliesAsync reads.
            var odataRequest = new ODataRequest
            {
                Filter = "nr eq " + Nr.ToString(),
                Expand = "toolList"
            };

            // Keeps the first matching record, or null when none matches; on failure only the
            // first error is shown in the snackbar.
            await ToolsApi.GetToolListsAsync(odataRequest, CancellationToken)
                .SwitchFirst(result => { _toollist = result.Value.FirstOrDefault(); },
                error => { Snackbar.Add($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetToolListsAsync)}: {error.Description}", Severity.Error); });

            return Result.Success;
        });
    }

    /// <summary>
    /// Fetches tools for all non-sentinel <see cref="ToolList.ToolNr"/> entries,
    /// sets on each <see cref="ToolsOnListViewModel"/> the status resource key
    /// and a PNG thumbnail, then assigns the result to <see cref="_tools"/>.
    /// </summary>
    private async Task GetAssembliesAsync()
    {
        if (!ApplicationSecurity.OneOf(WtRight.Tools))
        {
            return;
        }

        _ = await LoadingState.DoExecuteAsync(async () =>
        {
            var odataRequest = new ODataRequest();
            List<int> toolsNr = [];

            // Both the list and its entries can be null, which leaves toolsNr empty.
            if (_toollist != null && _toollist.ToolList != null)
            {
                // Entries equal to SysConsts.Dummy_ToolNr are left out; duplicate numbers are kept
                // as they are.
                toolsNr = [.. _toollist.ToolList.Where(x => x.ToolNr != SysConsts.Dummy_ToolNr).Select(x => x.ToolNr)];
            }

            // Starts as a one-value list, so the in-clause is never empty; it is replaced below
            // when any numbers were collected.
            odataRequest.Filter = "Nr in (0)";

            if (toolsNr.Count > 0)
            {
                // For tool numbers 12 and 15 this gives "Nr in (12,15)".
                odataRequest.Filter = "Nr in (" + string.Join(",", toolsNr) + ")";
            }

            odataRequest.Expand = "rcTools";

            // The outer await runs the request; the inner one waits for the async success or error
            // branch.
            await (await ToolsApi.GetToolsAsync(odataRequest, CancellationToken))
                .SwitchFirstAsync(async result =>
                {
                    var assemblies = result.Value.Select(x => x.ToToolsOnListViewModel()).ToList();

                    // Replace each status code with its resource key.
                    foreach (var assembly in assemblies)
                    {
                        // A null status is looked up as "1", so it becomes the Editable key; an
                        // unknown code such as "9" is left unchanged.
                        if (_statusDictionary.TryGetValue(assembly.Status ?? "1", out var linked))
                        {
                            assembly.Status = linked;
                        }

                        // Fetch the tool thumbnail and attach it as a data URI.
                        var picture = await ToolsApi.GetToolPicAsync(assembly.Nr, null, CancellationToken);
                        // Pictures are fetched one at a time per tool; when the fetch fails,
                        // Drawing keeps its mapped value.
                        picture.SwitchFirst(
                            picResult => assembly.Drawing = $"data:image/png;base64,{picResult}",
                            error => { });
                    }

                    // Assigned only after every picture fetch has finished, so the grid never sees
                    // a half-filled list.
                    _tools = [.. assemblies];
                },
                error =>
                {
                    // On failure _tools is not changed, so the grid shows the tools from the
                    // previous load, if any.
                    Snackbar.Add($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetToolsAsync)}: {error.Description}", Severity.Error);
                    return Task.CompletedTask;
                });

            return Result.Success;
        });
    }

    /// <summary>
    /// Renders the icon button that opens the dialog and, while it is shown,
    /// the dialog holding the tools grid.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The button's click runs ShowToolsOnList, which loads the data and then opens the dialog.
        __builder.OpenComponent<global::MudBlazor.MudIconButton>(0);
        __builder.AddComponentParameter(1, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(@"<path d=""M0 0h24v24H0V0z"" fill=""none""/><path d=""M12 6c3.79 0 7.17 2.13 8.82 5.5C19.17 14.87 15.79 17 12 17s-7.17-2.13-8.82-5.5C4.83 8.13 8.21 6 12 6m0-2C7 4 2.73 7.11 1 11.5 2.73 15.89 7 19 12 19s9.27-3.11 11-7.5C21.27 7.11 17 4 12 4zm0 5c1.38 0 2.5 1.12 2.5 2.5S13.38 14 12 14s-2.5-1.12-2.5-2.5S10.62 9 12 9m0-2c-2.48 0-4.5 2.02-4.5 4.5S9.52 16 12 16s4.5-2.02 4.5-4.5S14.48 7 12 7z""/>"));
        __builder.AddComponentParameter(2, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ShowToolsOnList)));
        __builder.CloseComponent();

        // The dialog exists only while this flag is set, so it is always shown as visible.
        if (_showToolsOnList)
        {
            __builder.OpenComponent<global::MudBlazor.MudDialog>(3);
            __builder.AddComponentParameter(4, "Visible", true);
            // Visibility turns false when the close button or Escape is used, and that runs the
            // cancel handler.
            __builder.AddComponentParameter(5, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, v =>
            {
                if (!v)
                {
                    HandleToolsOnListModalCancel();
                }
            })));
            // BackdropClick is false, so clicking outside the dialog does not close it.
            __builder.AddComponentParameter(6, "Options", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.DialogOptions>(new global::MudBlazor.DialogOptions()
            {
                MaxWidth = global::MudBlazor.MaxWidth.ExtraLarge,
                FullWidth = true,
                CloseButton = true,
                CloseOnEscapeKey = true,
                BackdropClick = false,
            }));
            __builder.AddAttribute(7, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((titleContentBuilder) =>
            {
                titleContentBuilder.OpenComponent<global::MudBlazor.MudText>(8);
                titleContentBuilder.AddComponentParameter(9, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                titleContentBuilder.AddAttribute(10, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((textBuilder) =>
                {
                    textBuilder.AddContent(11, _title);
                }
                ));
                titleContentBuilder.CloseComponent();
            }
            ));
            __builder.AddAttribute(12, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((dialogContentBuilder) =>
            {
                dialogContentBuilder.OpenElement(13, "div");
                dialogContentBuilder.AddAttribute(14, "id", "tools-on-list-grid-parent");
                dialogContentBuilder.AddAttribute(15, "class", "tools-on-list-container");
                // GridParentId matches the id of the surrounding div.
                dialogContentBuilder.OpenComponent<global::LanriNor.Mobile.Client.UI.Components.ToolsOnListGridView>(16);
                dialogContentBuilder.AddComponentParameter(17, "GridParentId", "tools-on-list-grid-parent");
                dialogContentBuilder.AddComponentParameter(18, "Tools", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IReadOnlyList<global::LanriNor.Mobile.Client.UI.Models.Toollists.ToolsOnListViewModel>>(_tools));
                dialogContentBuilder.CloseComponent();
                dialogContentBuilder.CloseElement();
            }
            ));
            // Keeps a reference so the cancel handler can call CloseAsync on this dialog.
            __builder.AddComponentReferenceCapture(19, (reference) =>
            {
                _dialog = (global::MudBlazor.MudDialog)reference;
            });
            __builder.CloseComponent();
        }
    }
}
