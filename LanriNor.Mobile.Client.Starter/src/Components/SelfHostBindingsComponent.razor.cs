/*
 * Edits the self-hosting bindings held in the Settings parameter. It renders one grid row per
 * binding (schema menu, IP field, port field with step buttons, port check and delete button),
 * then action buttons and an optional certificate selector. The private _viewModels list mirrors
 * Settings.Bindings one to one: OnInitialized builds it, and AddNewBinding and ViewModel.Remove
 * change both lists together. Edits to IP, port, schema and closing the selector raise
 * OnRequestValidation. Validate checks every row's IP and port and, when HTTPS is used, the
 * certificate settings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Client.Starter.Utils;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Components.CertificateAdmin;

namespace LanriNor.Mobile.Client.Starter.Components;

/// <summary>
/// Validate is public, so a holder of a reference to this component can run the full check and read
/// its result.
/// </summary>
public class SelfHostBindingsComponent : WtComponentBase
{
    /// <summary>
    /// These constants hold SVG path markup passed straight to the MudBlazor Icon, EndIcon and
    /// StartIcon parameters; ArrowDropDownIcon serves both the schema menu button and the port
    /// decrement button.
    /// </summary>
    private const string ArrowDropDownIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>";
    private const string ArrowDropUpIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 14l5-5 5 5z\"/>";
    private const string CheckIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";
    private const string DeleteIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>";
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    /// <summary>
    /// Its Bindings list and CertificateSettings are changed in place by this component, so the
    /// parent sees every edit through this same object rather than through a callback.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public required SelfHostSettings Settings { get; set; }

    /// <summary>
    /// Raised after IP, typed port, schema and certificate-selector changes; the component does not
    /// validate itself on these edits and leaves that to whoever handles this callback.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public required EventCallback OnRequestValidation { get; set; }

    [Inject]
    private ILogEvents LogEvents { get; set; } = default!;

    /// <summary>
    /// Per-row state: the BindingSettings object shared with Settings.Bindings, plus the error
    /// flags and messages shown under that row. The flags drive the display style of the two error
    /// rows, and the messages supply their text.
    /// </summary>
    private sealed class ViewModel
    {
        public bool IsIPError { get; set; }
        public bool IsPortError { get; set; }
        public BindingSettings Binding { get; set; } = new();
        public string IPValidationError { get; set; } = string.Empty;
        public string PortValidationError { get; set; } = string.Empty;

        /// <summary>
        /// Removes this view model and its Binding together so the two lists stay in step; the
        /// rerender follows because the call comes through an EventCallback bound to the component.
        /// </summary>
        public void Remove(List<ViewModel> viewModels, SelfHostSettings settings)
        {
            viewModels.Remove(this);
            settings.Bindings.Remove(Binding);
        }
    }

    /// <summary>
    /// After OnInitialized, this list has the same order and count as Settings.Bindings, and rows
    /// render in this order.
    /// </summary>
    private readonly List<ViewModel> _viewModels = new();

    /// <summary>
    /// Renders the header, one row block per view model, the certificate error, the action buttons
    /// and finally the selector, in that order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        BuildHeader(builder);

        foreach (var viewModel in _viewModels)
        {
            BuildBindingRow(builder, viewModel);
        }

        BuildCertificateError(builder);
        BuildActions(builder);
        BuildCertificateSelector(builder);
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        // The header shares the binding-grid-selfhost class with each row. Its three labels plus
        // the three empty divs added below line up with the row's six cells: schema menu, IP,
        // port, up/down buttons, check button and delete slot.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "binding-grid-selfhost");

        builder.OpenElement(2, "span");
        builder.AddContent(3, Localize[Translations.Starter_Bindings_Schema_Column].Value);
        builder.CloseElement();

        builder.OpenElement(4, "span");
        builder.AddContent(5, Localize[Translations.Starter_Bindings_IP_Column].Value);
        builder.CloseElement();

        builder.OpenElement(6, "span");
        builder.AddContent(7, Localize[Translations.Starter_Bindings_Port_Column].Value);
        builder.CloseElement();

        builder.AddMarkupContent(8, "<div></div><div></div><div></div>");
        builder.CloseElement();
    }

    private void BuildBindingRow(RenderTreeBuilder builder, ViewModel viewModel)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "binding-grid-selfhost");

        // Schema picker: the activator button shows the current Schema and toggles the menu
        // through the MenuContext, and the two items set http or https.
        builder.OpenComponent<MudMenu>(2);
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "Class", "wtm-max-width");
        builder.AddComponentParameter(5, "ActivatorContent", (RenderFragment<MenuContext>)(context => activatorBuilder =>
        {
            activatorBuilder.OpenComponent<MudButton>(0);
            activatorBuilder.AddComponentParameter(1, "Variant", Variant.Outlined);
            activatorBuilder.AddComponentParameter(2, "EndIcon", ArrowDropDownIcon);
            activatorBuilder.AddComponentParameter(3, "Class", "wtm-max-width");
            activatorBuilder.AddComponentParameter(4, "Size", Size.Small);
            activatorBuilder.AddComponentParameter(5, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, viewModel.Binding.Schema.ToString())));
            activatorBuilder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, e => context.ToggleAsync(e)));
            activatorBuilder.CloseComponent();
        }));
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            itemsBuilder.OpenComponent<MudMenuItem>(0);
            itemsBuilder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickHttp(viewModel)));
            itemsBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "http")));
            itemsBuilder.CloseComponent();

            itemsBuilder.OpenComponent<MudMenuItem>(3);
            itemsBuilder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickHttps(viewModel)));
            itemsBuilder.AddComponentParameter(5, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "https")));
            itemsBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // The IP is stored as typed; Validate only rejects it when blank, so any text up to 50
        // characters is accepted here.
        builder.OpenComponent<MudTextField<string>>(7);
        builder.AddComponentParameter(8, "Placeholder", Localize[Translations.Starter_Bindings_IP_Placeholder].Value);
        builder.AddComponentParameter(9, "MaxLength", 50);
        builder.AddComponentParameter(10, "Variant", Variant.Outlined);
        builder.AddComponentParameter(11, "Margin", Margin.Dense);
        builder.AddComponentParameter(12, "Value", viewModel.Binding.IP);
        // Writes the value into the shared binding before raising the callback, so a validation
        // run from it sees the edited IP.
        builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, async value =>
        {
            viewModel.Binding.IP = value;
            await OnRequestValidation.InvokeAsync();
        }));
        builder.CloseComponent();

        // Min and Max bound the typed port to 1..65535, the same range that IncreasePortNumber and
        // DecreasePortNumber keep for the step buttons.
        builder.OpenComponent<MudNumericField<int>>(14);
        builder.AddComponentParameter(15, "Min", 1);
        builder.AddComponentParameter(16, "Max", 65535);
        builder.AddComponentParameter(17, "Step", 1);
        builder.AddComponentParameter(18, "Variant", Variant.Outlined);
        builder.AddComponentParameter(19, "Margin", Margin.Dense);
        builder.AddComponentParameter(20, "Class", "wtm-max-width");
        builder.AddComponentParameter(21, "Value", viewModel.Binding.Port);
        builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int>(this, async value =>
        {
            viewModel.Binding.Port = value;
            await OnRequestValidation.InvokeAsync();
        }));
        builder.CloseComponent();

        // The step buttons change Port directly without raising OnRequestValidation, unlike typing
        // in the field, so a port reached this way is not rechecked until the next check or
        // validation.
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "paper-host-up-down-layout");

        builder.OpenComponent<MudIconButton>(25);
        builder.AddComponentParameter(26, "Icon", ArrowDropUpIcon);
        builder.AddComponentParameter(27, "Class", "cursor-pointer paper-button-hover wtm-max-width");
        builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IncreasePortNumber(viewModel.Binding)));
        builder.AddComponentParameter(29, "Size", Size.Small);
        builder.CloseComponent();

        builder.AddMarkupContent(30, "<div style=\"margin: 0.0625rem 0 0.0625rem 0\"></div>");

        builder.OpenComponent<MudIconButton>(31);
        builder.AddComponentParameter(32, "Icon", ArrowDropDownIcon);
        builder.AddComponentParameter(33, "Class", "cursor-pointer paper-button-hover wtm-max-width");
        builder.AddComponentParameter(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DecreasePortNumber(viewModel.Binding)));
        builder.AddComponentParameter(35, "Size", Size.Small);
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "style", "padding:0 0.25rem");
        builder.OpenComponent<MudIconButton>(38);
        builder.AddComponentParameter(39, "Icon", CheckIcon);
        builder.AddComponentParameter(40, "Color", Color.Primary);
        // Passing true makes this single-row check also report its outcome through LogInfo or
        // LogError, besides setting the row's error text.
        builder.AddComponentParameter(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PerformPortCheck(viewModel, true)));
        builder.AddComponentParameter(42, "Size", Size.Small);
        builder.CloseComponent();
        builder.CloseElement();

        // The delete button is shown only while more than one row exists, so the UI offers no way
        // to remove the last row; AddNewBinding needs at least one row to be present.
        builder.OpenComponent<DisplayIf>(43);
        builder.AddComponentParameter(44, "Show", _viewModels.Count > 1);
        builder.AddComponentParameter(45, "ChildContent", (RenderFragment)(removeBuilder =>
        {
            removeBuilder.OpenComponent<MudIconButton>(0);
            removeBuilder.AddComponentParameter(1, "Icon", DeleteIcon);
            removeBuilder.AddComponentParameter(2, "Color", Color.Error);
            removeBuilder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => viewModel.Remove(_viewModels, Settings)));
            removeBuilder.AddComponentParameter(4, "Size", Size.Small);
            removeBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        // The spacer and the two error rows come after the row's grid div as siblings, so the
        // messages sit outside the six-cell grid.
        builder.AddMarkupContent(46, "<div class=\"binding-spacer-row\"></div>");

        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "binding-error-row");
        // The error row is hidden with display:none instead of being left out, so the element
        // stays in the render tree whether or not an error is present.
        builder.AddAttribute(49, "style", viewModel.IsPortError ? "" : "display:none;");
        builder.OpenComponent<MudText>(50);
        builder.AddComponentParameter(51, "Color", Color.Error);
        builder.AddComponentParameter(52, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, viewModel.PortValidationError)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "binding-error-row");
        builder.AddAttribute(55, "style", viewModel.IsIPError ? "" : "display:none;");
        builder.OpenComponent<MudText>(56);
        builder.AddComponentParameter(57, "Color", Color.Error);
        builder.AddComponentParameter(58, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, viewModel.IPValidationError)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// _isCertificateError is set only by Validate, so this message appears or clears only after a
    /// validation pass.
    /// </summary>
    private void BuildCertificateError(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DisplayIf>(0);
        builder.AddComponentParameter(1, "Show", _isCertificateError);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(errorBuilder =>
        {
            errorBuilder.OpenElement(0, "div");
            errorBuilder.AddAttribute(1, "style", "margin-top:0.5rem");
            errorBuilder.OpenComponent<MudText>(2);
            errorBuilder.AddComponentParameter(3, "Color", Color.Error);
            errorBuilder.AddComponentParameter(4, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, Localize[Translations.Starter_Bindings_InvalidCertificate_Error].Value)));
            errorBuilder.CloseComponent();
            errorBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void BuildActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "binding-actions-selfhost");

        builder.OpenComponent<MudButton>(2);
        builder.AddComponentParameter(3, "Variant", Variant.Filled);
        builder.AddComponentParameter(4, "Color", Color.Primary);
        builder.AddComponentParameter(5, "StartIcon", AddIcon);
        builder.AddComponentParameter(6, "Class", "wtm-max-width");
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewBinding));
        builder.AddComponentParameter(8, "Size", Size.Small);
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, Localize[Translations.Starter_Bindings_AddNew_Button].Value)));
        builder.CloseComponent();

        builder.AddMarkupContent(10, "<div></div>");

        builder.OpenComponent<MudButton>(11);
        builder.AddComponentParameter(12, "Variant", Variant.Filled);
        builder.AddComponentParameter(13, "Color", Color.Primary);
        builder.AddComponentParameter(14, "StartIcon", SearchIcon);
        builder.AddComponentParameter(15, "Class", "wtm-max-width");
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenCertificateSelector));
        // HasNoHttpsBinding is worked out on each render, so picking https in any row's menu
        // enables this button on the next render, and switching every row back to http disables it
        // again.
        builder.AddComponentParameter(17, "Disabled", HasNoHttpsBinding);
        builder.AddComponentParameter(18, "Size", Size.Small);
        builder.AddComponentParameter(19, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, Localize[Translations.Starter_Bindings_SelectCertificate_Button].Value)));
        builder.CloseComponent();

        builder.AddMarkupContent(20, "<div></div>");

        builder.OpenComponent<MudButton>(21);
        builder.AddComponentParameter(22, "Variant", Variant.Filled);
        builder.AddComponentParameter(23, "Color", Color.Primary);
        builder.AddComponentParameter(24, "StartIcon", CheckIcon);
        builder.AddComponentParameter(25, "Class", "wtm-max-width");
        builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PerformAllPortChecks));
        // Check all is disabled only when there are no rows at all.
        builder.AddComponentParameter(27, "Disabled", _viewModels.Count == 0);
        builder.AddComponentParameter(28, "Size", Size.Small);
        builder.AddComponentParameter(29, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, Localize[Translations.Starter_Bindings_CheckAllPorts_Button].Value)));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// CertificateComponent edits Settings.CertificateSettings directly, and closing it goes
    /// through OnCloseHandler.
    /// </summary>
    private void BuildCertificateSelector(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DisplayIf>(0);
        builder.AddComponentParameter(1, "Show", _showCertificateSelector);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(selectorBuilder =>
        {
            selectorBuilder.OpenComponent<CertificateComponent>(0);
            selectorBuilder.AddComponentParameter(1, "Settings", Settings.CertificateSettings);
            selectorBuilder.AddComponentParameter(2, "OnClose", EventCallback.Factory.Create(this, OnCloseHandler));
            selectorBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// An empty Bindings list is seeded with one default BindingSettings, so the editor starts with
    /// a row and AddNewBinding has a last row to take a port from. Each view model wraps the
    /// existing binding object, so edits made through a row land in Settings.Bindings.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        if (Settings.Bindings.Count == 0)
        {
            Settings.Bindings.Add(new BindingSettings());
        }

        foreach (var binding in Settings.Bindings)
        {
            _viewModels.Add(new ViewModel { Binding = binding });
        }
    }

    /// <summary>
    /// This is true when no row uses https, and a single https row is enough to make it false.
    /// </summary>
    private bool HasNoHttpsBinding => !_viewModels.Any(vm => vm.Binding.Schema == SchemaType.https);

    /// <summary>
    /// Checks every row and then the certificate, recording each failure instead of stopping at the
    /// first one, so all rows get their messages in one pass. For example, with a blank IP in row
    /// one and a taken port in row two, both rows show errors and the method returns false. With
    /// allowPortCheck false, the probe is skipped and IsPortError keeps whatever the last check
    /// left.
    /// </summary>
    public bool Validate(bool allowPortCheck = true)
    {
        var result = true;

        foreach (var viewModel in _viewModels)
        {
            // IP errors are cleared first, so a row that was fixed since the last pass loses its
            // old message.
            viewModel.IsIPError = false;
            viewModel.IPValidationError = string.Empty;

            if (string.IsNullOrWhiteSpace(viewModel.Binding.IP))
            {
                viewModel.IsIPError = true;
                viewModel.IPValidationError = Localize[Translations.Starter_Bindings_IPRequired_Error];
                result = false;
            }

            // Probes with notifications off, so validating never logs per-port results.
            if (allowPortCheck && !PerformPortCheck(viewModel, false))
            {
                result = false;
            }
        }

        // Reset before the HTTPS test, so switching every row to http clears an earlier
        // certificate error even though the certificate is then not checked.
        _isCertificateError = false;

        if (Settings.IsHttpsUsed())
        {
            _isCertificateError = !Settings.CertificateSettings.IsValid();

            if (_isCertificateError)
            {
                result = false;
            }
        }

        // Validate can run outside the component's own event handlers, so the rerender is queued
        // through InvokeAsync, and the result is returned without waiting for it.
        InvokeAsync(StateHasChanged);

        return result;
    }

    /// <summary>
    /// Stops at 65535: for example, 65534 goes to 65535, and a further click leaves it there.
    /// </summary>
    private static void IncreasePortNumber(BindingSettings binding)
    {
        if (binding.Port < 65535)
        {
            binding.Port++;
        }
    }

    /// <summary>
    /// Stops at 1, matching the field's Min.
    /// </summary>
    private static void DecreasePortNumber(BindingSettings binding)
    {
        if (binding.Port > 1)
        {
            binding.Port--;
        }
    }

    private bool _showCertificateSelector;
    private bool _isCertificateError;

    /// <summary>
    /// The callback task is not awaited; the schema is already written, so a validation started by
    /// the parent sees the new value.
    /// </summary>
    private void OnClickHttp(ViewModel viewModel)
    {
        viewModel.Binding.Schema = SchemaType.http;
        OnRequestValidation.InvokeAsync();
    }

    private void OnClickHttps(ViewModel viewModel)
    {
        viewModel.Binding.Schema = SchemaType.https;
        OnRequestValidation.InvokeAsync();
    }

    /// <summary>
    /// Updates each row's port error without logging and ignores each probe's result; the rerender
    /// comes from the EventCallback this handler is wired through.
    /// </summary>
    private void PerformAllPortChecks()
    {
        foreach (var viewModel in _viewModels)
        {
            PerformPortCheck(viewModel, false);
        }
    }

    /// <summary>
    /// The probe uses the row's IP and port as entered, even if the IP is blank. Only a Free
    /// verdict counts as success. Any other verdict marks the row and uses report.Message as the
    /// text shown and, when allowNotification is true, logged.
    /// </summary>
    private bool PerformPortCheck(ViewModel viewModel, bool allowNotification)
    {
        var report = KestrelPortProbe.Check(viewModel.Binding.IP, viewModel.Binding.Port);

        if (report.Verdict == PortVerdict.Free)
        {
            viewModel.IsPortError = false;
            viewModel.PortValidationError = string.Empty;

            if (allowNotification)
            {
                // The localized format string is filled with the port number.
                LogInfo(string.Format(Localize[Translations.Starter_Bindings_PortAvailable_Format], viewModel.Binding.Port));
            }

            return true;
        }

        viewModel.IsPortError = true;
        viewModel.PortValidationError = report.Message;

        if (allowNotification)
        {
            LogError(report.Message);
        }

        return false;
    }

    /// <summary>
    /// The new binding takes the last row's port plus one, so a last row on 5000 gives 5001; other
    /// fields keep BindingSettings defaults. [^1] reads the last element and needs at least one
    /// row.
    /// </summary>
    private void AddNewBinding()
    {
        var binding = new BindingSettings
        {
            Port = _viewModels[^1].Binding.Port + 1
        };

        Settings.Bindings.Add(binding);
        _viewModels.Add(new ViewModel { Binding = binding });

        // Validate runs with port checks on, so every row is probed again, not only the new one.
        Validate();
    }

    private void OpenCertificateSelector()
    {
        // The selector shows on the next render and stays open until OnCloseHandler runs.
        _showCertificateSelector = true;
    }

    /// <summary>
    /// Hides the selector and raises OnRequestValidation, so certificate changes made in the
    /// selector can be validated.
    /// </summary>
    private void OnCloseHandler()
    {
        _showCertificateSelector = false;
        OnRequestValidation.InvokeAsync();
    }
}
