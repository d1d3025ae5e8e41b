/*
 * A hand-built Blazor component that lets the user pick one machine from a list fetched through
 * IWtCoreApi and reports the chosen machine number to its parent through OnMachineSelected. Each
 * parameter update reloads the list and relabels the button from SelectedMachineNr. The button
 * opens a dialog with a search field; every change to that field reloads the list, filtered by
 * name. Select, clear and close all update the shared fields _machineSelected, _buttonLabel and
 * _machineSelectVisible, which the next BuildRenderTree pass reads to decide what to show.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ErrorOr;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.UI.Pages;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Components
{
    public class MachineTypes : WtComponentBase
    {
        /// <summary>
        /// Inline SVG path markup passed as MudBlazor icon strings.
        /// </summary>
        private const string _menuIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 18h18v-2H3v2zm0-5h18v-2H3v2zm0-7v2h18V6H3z\"/>";
        private const string _clearIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12 19 6.41z\"/>";

        private List<Machine> _machinesList = [];

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree and never reset afterwards, so the
        /// handlers reach it through ?. because it stays null until the dialog has rendered once.
        /// </summary>
        private MudDialog? _dialog = default!;
        private const string _hiddenStyle = "display: none;";
        private const string _clearMachineSelectionBtnStyle = "display: visible; margin-left: -10px;";
        private bool _machineSelectVisible;
        /// <summary>
        /// Zero means no selection: the clear button is hidden at zero, and ClearMachineSelection
        /// reports zero to the parent.
        /// </summary>
        private int _machineSelected = 0;
        private string _machineTextValue = string.Empty;
        private string _buttonLabel = "1234";

        [Parameter]
        public EventCallback<int> OnMachineSelected { get; set; }

        [Parameter]
        public int SelectedMachineNr { get; set; } = 0;

        [Inject]
        private IWtCoreApi WtCoreApi { get; set; } = default!;


        /// <summary>
        /// Runs on every parameter update, including parent re-renders, so it reloads the machine
        /// list with the current search text each time. It first resets the label to the localized
        /// default, then overrides it only if a listed machine matches SelectedMachineNr. A zero
        /// SelectedMachineNr leaves _machineSelected as it was. A number that the current filter
        /// excludes sets _machineSelected but keeps the default label.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            _buttonLabel = Localize[Domain.Localization.Translations.ToolLists_MachineTypes_Button];

            await LoadMachineTypesAsync();

            if (SelectedMachineNr > 0)
            {
                _machineSelected = SelectedMachineNr;
                foreach (var machine in _machinesList)
                {
                    if (machine.Nr == SelectedMachineNr)
                    {
                        // Names shorter than 15 characters are shown whole. Longer names become
                        // their first 10 characters plus "...": a 20-character name shows as 13
                        // characters, and a 14-character name is kept as is. If several machines
                        // share the number, the last one wins.
                        _buttonLabel = (machine.Name.Length < 15) ? machine.Name : $"{machine.Name[..10]}...";
                    }
                }

            }
        }

        private void StartMachineSelection()
        {
            _machineSelectVisible = true;
        }

        /// <summary>
        /// Builds an OData request for the machine list. An empty search text sends an empty
        /// filter, while any text becomes a contains(name, ...) condition. On an error the message
        /// is logged and the previous list stays in place.
        /// </summary>
        private async Task LoadMachineTypesAsync()
        {
            var filter = "";

            if (_machineTextValue.Length > 0)
            {
                // Single quotes are doubled, as OData string literals require, so O'Neil becomes
                // 'O''Neil' inside the filter.
                var escapedText = _machineTextValue.Replace("'", "''");
                filter = $"(contains(name, '{escapedText}'))";
            }

            var odataRequest =
                new ODataRequest()
                {
                    Filter = filter,
                    Count = true
                };


            var result = await WtCoreApi.GetMachinesAsync(odataRequest, CancellationToken);

            if (result.IsError)
            {
                LogError($"{Localize[Domain.Localization.Translations.Messages_General_Error]}: {nameof(WtCoreApi)}.{nameof(WtCoreApi.GetMachinesAsync)}: {result.FirstError.Description}");
            }
            else
            {
                // Copies the items carried in the response into a fresh list that replaces the old
                // one.
                _machinesList = [.. result.Value.Value];
            }
        }

        /// <summary>
        /// Bound to the text field's ValueChanged, so each value change stores the text and issues
        /// a new request before the dialog re-renders.
        /// </summary>
        private async Task OnMachineTextInputChangeAsync(string e)
        {
            _machineTextValue = e;
            await LoadMachineTypesAsync();
        }

        /// <summary>
        /// Used for the cancel button and for the dialog reporting itself hidden. It zeroes the
        /// selection, which hides the clear button. Unlike ClearMachineSelection, it leaves
        /// _buttonLabel unchanged and does not notify the parent.
        /// </summary>
        private void HandleMachineClose()
        {
            _machineSelected = 0;
            _dialog?.CloseAsync();
            _machineSelectVisible = false;
        }

        /// <summary>
        /// Local state is updated before the callback runs. Here the label is the full name,
        /// without the truncation applied in OnParametersSetAsync; if the parent passes the number
        /// back as SelectedMachineNr, the next parameter update truncates it.
        /// </summary>
        private async Task HandleMachineSelectAsync(int nr)
        {
            _dialog?.CloseAsync();
            _machineSelectVisible = false;

            _machineSelected = nr;
            foreach (var machine in this._machinesList)
            {
                if (machine.Nr == _machineSelected)
                {
                    _buttonLabel = machine.Name;
                }
            }

            await OnMachineSelected.InvokeAsync(_machineSelected);
        }

        /// <summary>
        /// Resets the label to the localized default and sends 0 to the parent as the cleared
        /// value.
        /// </summary>
        private async Task ClearMachineSelection()
        {
            _dialog?.CloseAsync();
            _machineSelectVisible = false;
            _machineSelected = 0;
            _buttonLabel = Localize[Domain.Localization.Translations.ToolLists_MachineTypes_Button];

            await OnMachineSelected.InvokeAsync(_machineSelected);
        }

        /// <summary>
        /// Sequence numbers are fixed per source position because Blazor diffs frames by them. The
        /// loop reuses 38 to 43 for each machine, and any new frame needs a number not used
        /// elsewhere in this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Button that opens the machine selection dialog
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, nameof(MudButton.Variant), Variant.Filled);
            builder.AddComponentParameter(2, nameof(MudButton.Color), Color.Primary);
            builder.AddComponentParameter(3, nameof(MudButton.StartIcon), _menuIcon);
            builder.AddComponentParameter(4, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, StartMachineSelection));
            builder.AddAttribute(5, nameof(MudButton.ChildContent), (RenderFragment)(content => content.AddContent(6, _buttonLabel)));
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\n");

            // Button that clears the current selection
            builder.OpenComponent<MudIconButton>(8);
            builder.AddComponentParameter(9, nameof(MudIconButton.Icon), _clearIcon);
            builder.AddComponentParameter(10, nameof(MudIconButton.Color), Color.Primary);
            // The clear button always stays in the tree, and only its style hides it while nothing
            // is selected.
            builder.AddComponentParameter(11, nameof(MudIconButton.Style), _machineSelected > 0 ? _clearMachineSelectionBtnStyle : _hiddenStyle);
            builder.AddComponentParameter(12, nameof(MudIconButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, ClearMachineSelection));
            builder.CloseComponent();

            // While the selection is closed, the dialog is left out of the render tree entirely
            // rather than rendered hidden.
            if (!_machineSelectVisible)
            {
                return;
            }

            builder.OpenComponent<MudDialog>(13);
            // Visible is always true here because the dialog exists only while
            // _machineSelectVisible is set. Its close button or the Escape key reports false
            // through VisibleChanged, which routes to HandleMachineClose.
            builder.AddComponentParameter(14, nameof(MudDialog.Visible), true);
            builder.AddComponentParameter(15, nameof(MudDialog.VisibleChanged), EventCallback.Factory.Create<bool>(this, (Action<bool>)(visible =>
            {
                if (!visible)
                {
                    HandleMachineClose();
                }
            })));
            // BackdropClick is false, so clicking outside does not close the dialog; only the
            // close button, Escape, cancel or a selection does.
            builder.AddComponentParameter(16, nameof(MudDialog.Options), new DialogOptions
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true,
                CloseOnEscapeKey = true,
                BackdropClick = false
            });
            builder.AddAttribute(17, nameof(MudDialog.TitleContent), (RenderFragment)(title =>
            {
                title.OpenComponent<MudText>(18);
                title.AddComponentParameter(19, nameof(MudText.Typo), Typo.h6);
                title.AddAttribute(20, nameof(MudText.ChildContent), (RenderFragment)(text =>
                    text.AddContent(21, Localize[Domain.Localization.Translations.ToolLists_MachineTypes_Title].ToString())));
                title.CloseComponent();
            }));
            builder.AddAttribute(22, nameof(MudDialog.DialogContent), (RenderFragment)(content =>
            {
                content.OpenElement(23, "div");
                content.AddAttribute(24, "class", "row g-2");
                content.OpenElement(25, "div");
                content.AddAttribute(26, "class", "col-12");
                content.OpenComponent<MudTextField<string>>(27);
                content.AddComponentParameter(28, nameof(MudTextField<string>.Placeholder), Localize[Domain.Localization.Translations.Machine_Placeholder].ToString());
                content.AddComponentParameter(29, nameof(MudTextField<string>.Value), _machineTextValue);
                content.AddComponentParameter(30, nameof(MudTextField<string>.ValueChanged), EventCallback.Factory.Create<string>(this, OnMachineTextInputChangeAsync));
                content.AddComponentParameter(31, nameof(MudTextField<string>.Variant), Variant.Outlined);
                content.AddComponentParameter(32, nameof(MudTextField<string>.Margin), Margin.Dense);
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(33, "\n");

                content.OpenElement(34, "div");
                content.AddAttribute(35, "class", "row g-2 justify-content-around");
                content.OpenElement(36, "div");
                content.AddAttribute(37, "class", "col");
                foreach (var machine in _machinesList)
                {
                    content.OpenComponent<MudButton>(38);
                    content.AddComponentParameter(39, nameof(MudButton.Variant), Variant.Outlined);
                    // Each foreach iteration has its own machine variable, so every button's
                    // lambda passes that button's own Nr.
                    content.AddComponentParameter(40, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleMachineSelectAsync(machine.Nr)));
                    content.AddAttribute(41, nameof(MudButton.ChildContent), (RenderFragment)(label =>
                        label.AddContent(42, $"{machine.Name} ({machine.Rem})")));
                    content.CloseComponent();
                    content.AddMarkupContent(43, "\n<br>");
                }
                content.CloseElement();
                content.CloseElement();
            }));
            builder.AddAttribute(44, nameof(MudDialog.DialogActions), (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudButton>(45);
                actions.AddComponentParameter(46, nameof(MudButton.Variant), Variant.Outlined);
                actions.AddComponentParameter(47, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, HandleMachineClose));
                actions.AddAttribute(48, nameof(MudButton.ChildContent), (RenderFragment)(label =>
                    label.AddContent(49, Localize[Domain.Localization.Translations.ToolLists_Cancel_Button].ToString())));
                actions.CloseComponent();
            }));
            // Blazor requires the reference capture to come after the component's attributes and
            // before the component is closed; it stores the instance in _dialog for the handlers'
            // CloseAsync calls.
            builder.AddComponentReferenceCapture(50, value => _dialog = (MudDialog)value);
            builder.CloseComponent();
        }
    }
}
