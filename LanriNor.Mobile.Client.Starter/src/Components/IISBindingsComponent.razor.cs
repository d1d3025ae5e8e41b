/*
 * Renders an editable grid of IIS site bindings, one row per entry in Settings.Bindings, and
 * validates them. On initialization each binding gets a ViewModel that holds that same binding
 * object plus per-field error flags and messages, so edits made through a row's controls write
 * straight into Settings. Typed edits, schema switches and closing the certificate editor call the
 * OnRequestValidation callback. Validate checks every row, fills in the error messages and
 * schedules a re-render, and AddNewBinding calls it directly. One shared certificate editor sits
 * below the grid and is pointed at the certificate settings of whichever https row opened it.
 */
using Microsoft.AspNetCore.Components;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Extensions;

namespace LanriNor.Mobile.Client.Starter.Components
{
    /// <summary>
    /// The row view models and Settings.Bindings must stay in step: each add and remove path in
    /// this class changes both lists together, and initialization builds the view models from the
    /// bindings in list order.
    /// </summary>
    public class IISBindingsComponent : WtComponentBase
    {
        /// <summary>
        /// True while the shared certificate editor is displayed; OpenCertificateSelector sets it
        /// and OnCloseHandler clears it.
        /// </summary>
        private bool _showCertificateSelector;

        /// <summary>
        /// Builds the header row first. Then, for each view model in list order, it adds a control
        /// row, a spacer and four error rows, followed by the add-button grid and the certificate
        /// editor. Controls read from viewModel.Binding and write back through their ValueChanged
        /// handlers, so the next render always reflects the current binding objects.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Header row with seven cells: four labels and three empty divs. They line up with the
            // seven cells of each binding row, which uses the same binding-grid-iis class.
            __builder.OpenElement(0, "div");
__builder.AddAttribute(1, "class", "binding-grid-iis");
            __builder.OpenElement(2, "span");
__builder.AddContent(3, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_Schema_Column]);
            __builder.CloseElement();
            __builder.AddMarkupContent(4, "\n    ");
            __builder.OpenElement(5, "span");
__builder.AddContent(6, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_IP_Column]);
            __builder.CloseElement();
            __builder.AddMarkupContent(7, "\n    ");
            __builder.OpenElement(8, "span");
__builder.AddContent(9, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_Port_Column]);
            __builder.CloseElement();
            // The empty div here sits above the column that holds the port step buttons.
            __builder.AddMarkupContent(10, "\n    <div></div>\n    ");
            __builder.OpenElement(11, "span");
__builder.AddContent(12, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_Host_Column]);
            __builder.CloseElement();
            // These two empty divs sit above the certificate button column and the remove button
            // column.
            __builder.AddMarkupContent(13, "\n    <div></div>\n    <div></div>");
            __builder.CloseElement();
            // Each iteration captures its own viewModel variable, so the menu, field and button
            // handlers built below act on that row's binding when they fire later.
            foreach(var viewModel in _viewModels)
{
                __builder.OpenElement(14, "div");
                __builder.AddAttribute(15, "class", "binding-grid-iis");
                // Schema selector: the activator button shows the row's current Schema value, and
                // the two menu items switch it to http or https.
                __builder.OpenComponent<MudBlazor.MudMenu>(16);
                __builder.AddComponentParameter(17, "Dense", (object)(
true));
                __builder.AddComponentParameter(18, "Class", (object)(
"wtm-max-width"));
                // ActivatorContent receives the menu context, which the button uses to open and
                // close the menu.
                __builder.AddAttribute(19, "ActivatorContent", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.MenuContext>)((context) => (activatorContentBuilder) => {
                    activatorContentBuilder.OpenComponent<MudBlazor.MudButton>(20);
                    activatorContentBuilder.AddComponentParameter(21, "Variant", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>((
MudBlazor.Variant.Outlined)));
                    activatorContentBuilder.AddComponentParameter(22, "EndIcon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>")));
                    activatorContentBuilder.AddComponentParameter(23, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
"wtm-max-width"));
                    activatorContentBuilder.AddComponentParameter(24, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>((
default)));
                    activatorContentBuilder.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(buttonBuilder => {
                        buttonBuilder.AddContent(26, viewModel.Binding.Schema.ToString());
                    }
                    ));
                    // Clicking the activator toggles the menu through the context passed into
                    // ActivatorContent.
                    activatorContentBuilder.AddComponentParameter(27, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, e => context.ToggleAsync(e)));
                    activatorContentBuilder.CloseComponent();
                }
                ));
                __builder.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(menuBuilder => {
                    menuBuilder.OpenComponent<MudBlazor.MudMenuItem>(28);
                    // Choosing http goes through OnClickHttp, which changes the schema and then
                    // signals OnRequestValidation.
                    menuBuilder.AddComponentParameter(29, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
() => OnClickHttp(viewModel))));
                    menuBuilder.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(menuItemBuilder => {
                        menuItemBuilder.AddContent(31, "http");
                    }
                    ));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(32, "\n                ");
                    menuBuilder.OpenComponent<MudBlazor.MudMenuItem>(33);
                    // Choosing https goes through OnClickHttps in the same way.
                    menuBuilder.AddComponentParameter(34, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
() => OnClickHttps(viewModel))));
                    menuBuilder.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(menuItemBuilder => {
                        menuItemBuilder.AddContent(36, "https");
                    }
                    ));
                    menuBuilder.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.AddMarkupContent(37, "\n\n        ");
                // IP field, capped at 50 characters. Its ValueChanged handler stores the text in
                // the binding before invoking OnRequestValidation, so any validation started by
                // that callback sees the new value.
                __builder.OpenComponent<MudBlazor.MudTextField<string>>(38);
                __builder.AddComponentParameter(39, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_IP_Placeholder]));
                __builder.AddComponentParameter(40, "MaxLength", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
50));
                __builder.AddComponentParameter(41, "Variant", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>((
MudBlazor.Variant.Outlined)));
                __builder.AddComponentParameter(42, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>((
MudBlazor.Margin.Dense)));
                __builder.AddComponentParameter(43, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
viewModel.Binding.IP)));
                __builder.AddComponentParameter(44, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, value => 
{
viewModel.Binding.IP = value;
return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(
() => OnRequestValidation.InvokeAsync());
}
, viewModel.Binding.IP))));
                __builder.CloseComponent();
                __builder.AddMarkupContent(45, "\n\n        ");
                // Port field limited to 1 through 65535 in steps of 1; ValidateBinding checks the
                // same range again on the stored value.
                __builder.OpenComponent<MudBlazor.MudNumericField<int>>(46);
                __builder.AddComponentParameter(47, "Min", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
1));
                __builder.AddComponentParameter(48, "Max", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
65535));
                __builder.AddComponentParameter(49, "Step", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
1));
                __builder.AddComponentParameter(50, "Variant", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>((
MudBlazor.Variant.Outlined)));
                __builder.AddComponentParameter(51, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>((
MudBlazor.Margin.Dense)));
                __builder.AddComponentParameter(52, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
"wtm-max-width"));
                __builder.AddComponentParameter(53, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((
viewModel.Binding.Port)));
                // Typing a port writes it to the binding and signals OnRequestValidation, unlike
                // the step buttons below, which only change the value.
                __builder.AddComponentParameter(54, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>(this, value => 
{
viewModel.Binding.Port = value;
return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(
() => OnRequestValidation.InvokeAsync());
}
, viewModel.Binding.Port))));
                __builder.CloseComponent();
                __builder.AddMarkupContent(55, "\n\n        ");
                // The port step buttons are stacked in one cell. They call the static
                // IncreasePortNumber and DecreasePortNumber helpers, which stop at the range ends
                // instead of wrapping.
                __builder.OpenElement(56, "div");
                __builder.AddAttribute(57, "class", "paper-host-up-down-layout");
                __builder.OpenComponent<MudBlazor.MudIconButton>(58);
                __builder.AddComponentParameter(59, "Icon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 14l5-5 5 5z\"/>")));
                __builder.AddComponentParameter(60, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
"cursor-pointer paper-button-hover wtm-max-width"));
                __builder.AddComponentParameter(61, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
() => IncreasePortNumber(viewModel.Binding))));
                __builder.AddComponentParameter(62, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>((
default)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(63, "\n\n            <div style=\"margin: 0.0625rem 0 0.0625rem 0\"></div>\n\n            ");
                __builder.OpenComponent<MudBlazor.MudIconButton>(64);
                __builder.AddComponentParameter(65, "Icon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>")));
                __builder.AddComponentParameter(66, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
"cursor-pointer paper-button-hover wtm-max-width"));
                __builder.AddComponentParameter(67, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
() => DecreasePortNumber(viewModel.Binding))));
                __builder.AddComponentParameter(68, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>((
default)));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(69, "\n\n        ");
                // Host header field, capped at 128 characters and wired like the IP field: store
                // the value first, then signal validation.
                __builder.OpenComponent<MudBlazor.MudTextField<string>>(70);
                __builder.AddComponentParameter(71, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_Host_Placeholder]));
                __builder.AddComponentParameter(72, "MaxLength", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
128));
                __builder.AddComponentParameter(73, "Variant", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>((
MudBlazor.Variant.Outlined)));
                __builder.AddComponentParameter(74, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>((
MudBlazor.Margin.Dense)));
                __builder.AddComponentParameter(75, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
viewModel.Binding.HostHeader)));
                __builder.AddComponentParameter(76, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, value => 
{
viewModel.Binding.HostHeader = value;
return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(
() => OnRequestValidation.InvokeAsync());
}
, viewModel.Binding.HostHeader))));
                __builder.CloseComponent();
                __builder.AddMarkupContent(77, "\n\n        ");
                // The certificate button appears only for https rows, because only those rows are
                // checked for certificate settings. It opens the shared editor for this row.
                __builder.OpenComponent<LanriNor.Mobile.Client.Components.DisplayIf>(78);
                __builder.AddComponentParameter(79, "Show", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
viewModel.Binding.Schema == Application.Data.SchemaType.https));
                __builder.AddAttribute(80, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(displayIfBuilder => {
                    displayIfBuilder.OpenComponent<MudBlazor.MudIconButton>(81);
                    displayIfBuilder.AddComponentParameter(82, "Icon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 1L3 5v6c0 5.55 3.84 10.74 9 12 5.16-1.26 9-6.45 9-12V5l-9-4zm0 10.99h7c-.53 4.12-3.28 7.79-7 8.94V12H5V6.3l7-3.11v8.8z\"/>")));
                    displayIfBuilder.AddComponentParameter(83, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Primary)));
                    displayIfBuilder.AddComponentParameter(84, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
() => OpenCertificateSelector(viewModel))));
                    displayIfBuilder.AddComponentParameter(85, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>((
default)));
                    displayIfBuilder.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.AddMarkupContent(86, "\n\n        ");
                // The remove button is shown only while more than one row exists, so this button
                // can never empty the grid. With a single row the count is 1 and Show is false.
                __builder.OpenComponent<LanriNor.Mobile.Client.Components.DisplayIf>(87);
                __builder.AddComponentParameter(88, "Show", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>((
_viewModels.Count > 1)));
                __builder.AddAttribute(89, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(displayIfBuilder => {
                    displayIfBuilder.OpenComponent<MudBlazor.MudIconButton>(90);
                    displayIfBuilder.AddComponentParameter(91, "Icon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>")));
                    displayIfBuilder.AddComponentParameter(92, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Error)));
                    // Removal drops the view model and its binding from both lists. No validation
                    // is signalled here, so other rows keep their current error display until the
                    // next check.
                    displayIfBuilder.AddComponentParameter(93, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
() => viewModel.Remove(_viewModels, Settings))));
                    displayIfBuilder.AddComponentParameter(94, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>((
default)));
                    displayIfBuilder.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                // Four error rows follow each binding row, one per field group. They are always
                // rendered and are hidden with display:none while their flag is false, so a
                // message left from an earlier failed check stays in the markup but cannot be
                // seen.
                __builder.AddMarkupContent(95, "<div class=\"binding-spacer-row\"></div>");
                __builder.OpenElement(96, "div");
                __builder.AddAttribute(97, "class", "binding-error-row");
                // Visibility follows IsIPError only. The message text below is whatever
                // ValidateBinding last stored.
                __builder.AddAttribute(98, "style", viewModel.IsIPError ? "" : "display:none;");
                __builder.OpenComponent<MudBlazor.MudText>(99);
                __builder.AddComponentParameter(100, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Error)));
                __builder.AddAttribute(101, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(textBuilder => {
                    textBuilder.AddContent(102, viewModel.IPValidationError);
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(103, "div");
                __builder.AddAttribute(104, "class", "binding-error-row");
                __builder.AddAttribute(105, "style", viewModel.IsPortError ? "" : "display:none;");
                __builder.OpenComponent<MudBlazor.MudText>(106);
                __builder.AddComponentParameter(107, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Error)));
                __builder.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(textBuilder => {
                    textBuilder.AddContent(109, viewModel.PortValidationError);
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(110, "div");
                __builder.AddAttribute(111, "class", "binding-error-row");
                __builder.AddAttribute(112, "style", viewModel.IsHostError ? "" : "display:none;");
                __builder.OpenComponent<MudBlazor.MudText>(113);
                __builder.AddComponentParameter(114, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Error)));
                __builder.AddAttribute(115, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(textBuilder => {
                    textBuilder.AddContent(116, viewModel.HostValidationError);
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.OpenElement(117, "div");
                __builder.AddAttribute(118, "class", "binding-error-row");
                __builder.AddAttribute(119, "style", viewModel.IsCertificateError ? "" : "display:none;");
                __builder.OpenComponent<MudBlazor.MudText>(120);
                __builder.AddComponentParameter(121, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Error)));
                __builder.AddAttribute(122, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(textBuilder => {
                    textBuilder.AddContent(123, viewModel.CertificateValidationError);
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            // The add button takes 4 of MudGrid's 12 columns, and the empty 8-column item fills
            // the rest of the line.
            __builder.OpenComponent<MudBlazor.MudGrid>(124);
            __builder.AddComponentParameter(125, "Spacing", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
1));
            __builder.AddAttribute(126, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(gridBuilder => {
                gridBuilder.OpenComponent<MudBlazor.MudItem>(127);
                gridBuilder.AddComponentParameter(128, "xs", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
4));
                gridBuilder.AddComponentParameter(129, "Style", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
"padding:0 0.25rem"));
                gridBuilder.AddAttribute(130, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(itemBuilder => {
                    itemBuilder.OpenComponent<MudBlazor.MudButton>(131);
                    itemBuilder.AddComponentParameter(132, "Variant", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>((
MudBlazor.Variant.Filled)));
                    itemBuilder.AddComponentParameter(133, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>((
MudBlazor.Color.Primary)));
                    itemBuilder.AddComponentParameter(134, "StartIcon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((
"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>")));
                    itemBuilder.AddComponentParameter(135, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
"wtm-max-width"));
                    // AddNewBinding appends a binding with port 80 and validates every row right
                    // away.
                    itemBuilder.AddComponentParameter(136, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddNewBinding)));
                    itemBuilder.AddComponentParameter(137, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>((
default)));
                    itemBuilder.AddAttribute(138, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(buttonBuilder => {
                        buttonBuilder.AddContent(139, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localize)[LanriNor.Mobile.Client.Domain.Localization.Translations.Starter_Bindings_AddNew_Button]);
                    }
                    ));
                    itemBuilder.CloseComponent();
                }
                ));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(140, "\n    ");
                gridBuilder.OpenComponent<MudBlazor.MudItem>(141);
                gridBuilder.AddComponentParameter(142, "xs", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(
8));
                gridBuilder.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(143, "\n\n");
            // A single certificate editor serves the whole grid and is shown only while
            // _showCertificateSelector is true.
            __builder.OpenComponent<LanriNor.Mobile.Client.Components.DisplayIf>(144);
            __builder.AddComponentParameter(145, "Show", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
_showCertificateSelector));
            __builder.AddAttribute(146, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(displayIfBuilder => {
                displayIfBuilder.OpenComponent<LanriNor.Mobile.Client.Starter.Components.CertificateAdmin.CertificateComponent>(147);
                // Receives the settings that OpenCertificateSelector took from the row that opened
                // the editor.
                displayIfBuilder.AddComponentParameter(148, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Application.Data.CertificateSettings>(
_selectedCertificateSettings));
                // Closing the editor runs OnCloseHandler, which hides the editor and signals
                // validation.
                displayIfBuilder.AddComponentParameter(149, "OnClose", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
() => OnCloseHandler())));
                displayIfBuilder.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Guarantees at least one row: if the binding list is empty, a single binding with port
        /// 443 is added before the view models are built.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            if (Settings.Bindings.Count == 0)
            {
                Settings.Bindings.Add(new IISBindingSettings
                {
                    Port = 443
                });
            }

            // Creates one ViewModel per existing binding, in list order. Each wraps the same
            // object that Settings.Bindings holds, because the binding is a reference type whose
            // properties the rows assign directly.
            foreach (var binding in Settings.Bindings)
            {
                _viewModels.Add(new ViewModel
                {
                    Binding = binding
                });
            }
        }

        /// <summary>
        /// check if there is no https binding
        /// if there is no https binding, we can add host without specific host
        /// </summary>
        private bool HasNoHttpsBinding => !_viewModels.Any(vm => vm.Binding.Schema == SchemaType.https);

        /// <summary>
        /// Validate all bindings and return whether all of them are valid
        /// </summary>
        public bool Validate()
        {
            // Starts true and can only be cleared, so one invalid row makes the whole result
            // false.
            var isValid = true;

            foreach (var viewModel in _viewModels)
            {
                // The non-short-circuit &= runs ValidateBinding on every row even after one has
                // failed, so every row has its flags and messages refreshed. With three rows where
                // only the second fails, all three are still checked and the result is false.
                isValid &= ValidateBinding(viewModel);
            }

            // The re-render is queued through InvokeAsync so the new error flags appear even when
            // Validate is called from outside the component's own handlers. The task is not
            // awaited, so the render may happen after Validate returns.
            InvokeAsync(StateHasChanged);
            
            return isValid;
        }

        /// <summary>
        /// Checks one row against all rules. For each failing field group it sets a flag and a
        /// localized message, and it returns false if any rule fails.
        /// </summary>
        private bool ValidateBinding(ViewModel viewModel)
        {
            // All flags are cleared first so a field fixed since the last run loses its error. The
            // message strings are left unchanged and are only hidden.
            viewModel.IsIPError = false;
            viewModel.IsPortError = false;
            viewModel.IsCertificateError = false;
            viewModel.IsHostError = false;

            var isValid = true;

            // check ip is not empty
            if (string.IsNullOrWhiteSpace(viewModel.Binding.IP))
            {
                viewModel.IsIPError = true;
                viewModel.IPValidationError = Localize[Translations.Starter_Bindings_IPRequired_Error];
                isValid = false;
            }

            // check port duplication
            if (Settings.CheckPortDuplication(viewModel.Binding.Port, viewModel.Binding.Schema))
            {
                // A true result from Settings.CheckPortDuplication for this row's port and schema
                // marks a port error.
                viewModel.IsPortError = true;
                viewModel.PortValidationError = Localize[Translations.Starter_Bindings_PortDuplicated_Error];
                isValid = false;
            }

            // check that port is not out of range 1-65535
            if (viewModel.Binding.Port is < 1 or > 65535)
            {
                // This check runs after the duplication check and writes the same message field. A
                // port that fails both checks shows only the range message; for example, a
                // duplicated port 0 ends with the range error text.
                viewModel.IsPortError = true;
                viewModel.PortValidationError = Localize[Translations.Starter_Bindings_PortRange_Error];
                isValid = false;
            }

            // check on https certificate is valid
            if (viewModel.Binding.Schema == SchemaType.https && !viewModel.Binding.CertificateSettings.IsValid())
            {
                // Only https rows are checked for a certificate; an http row's certificate
                // settings are not looked at.
                viewModel.IsCertificateError = true;
                viewModel.CertificateValidationError = Localize[
                    Translations.Starter_Bindings_CertificateRequired_Error];
                isValid = false;
            }

            // https mode: host is required
            if (viewModel.Binding.Schema == SchemaType.https && string.IsNullOrWhiteSpace(viewModel.Binding.HostHeader))
            {
                // An https row whose host header is empty or whitespace fails here.
                viewModel.IsHostError = true;
                viewModel.HostValidationError = Localize[Translations.Starter_Bindings_HostRequired_Error];
                isValid = false;
            }

            // http mode: host is required only if there is https binding
            if (viewModel.Binding.Schema == SchemaType.http && !HasNoHttpsBinding &&
                string.IsNullOrWhiteSpace(viewModel.Binding.HostHeader))
            {
                // HasNoHttpsBinding looks at every row, so an http row with an empty host becomes
                // invalid as soon as any row is https. With rows (http, empty host) and (https,
                // host set), the first row fails. Switching the second row back to http makes the
                // first row pass.
                viewModel.IsHostError = true;
                viewModel.HostValidationError = Localize[
                    Translations.Starter_Bindings_HostRequiredForHttps_Error];
                isValid = false;
            }

            // False if any of the checks above failed; the flags set along the way decide which
            // error rows become visible.
            return isValid;
        }

        /// <summary>
        /// Adds one to the port unless it is already 65535, so it never goes past the numeric
        /// field's maximum. No validation is signalled.
        /// </summary>
        private static void IncreasePortNumber(BindingSettings binding)
        {
            if (binding.Port < 65535)
            {
                binding.Port += 1;
            }
        }

        /// <summary>
        /// Subtracts one only while the port is above 1. A port of 0 stays 0 because the guard
        /// rejects it, while IncreasePortNumber would lift 0 to 1.
        /// </summary>
        private static void DecreasePortNumber(BindingSettings binding)
        {
            if (binding.Port > 1)
            {
                binding.Port -= 1;
            }
        }

        /// <summary>
        /// Switches the row to http. The task from OnRequestValidation.InvokeAsync is not awaited,
        /// so this method returns before the parent's handler finishes.
        /// </summary>
        private void OnClickHttp(ViewModel viewModel)
        {
            viewModel.Binding.Schema = SchemaType.http;
            OnRequestValidation.InvokeAsync();
        }

        /// <summary>
        /// Switches the row to https. After the next render, this row's certificate button becomes
        /// visible and its host header becomes required.
        /// </summary>
        private void OnClickHttps(ViewModel viewModel)
        {
            viewModel.Binding.Schema = SchemaType.https;
            OnRequestValidation.InvokeAsync();
        }

        /// <summary>
        /// Adds a binding to Settings and a matching view model in the same step so both lists stay
        /// aligned. It then validates all rows so the new row's errors show immediately.
        /// </summary>
        private void AddNewBinding()
        {
            var binding = new IISBindingSettings
            {
                Port = 80
            };

            Settings.Bindings.Add(binding);
            _viewModels.Add(new ViewModel
            {
                Binding = binding
            });

            // Validating every row here, not just the new one, also refreshes the duplication and
            // host-header checks of the existing rows against the new binding.
            Validate();
        }
        
        /// <summary>
        /// Per-row state in display order. The field is readonly, so the list reference stays fixed
        /// while rows are added and removed.
        /// </summary>
        private readonly List<ViewModel> _viewModels = new();
        /// <summary>
        /// The settings handed to the certificate editor. It starts as a new instance and
        /// OpenCertificateSelector replaces it.
        /// </summary>
        private CertificateSettings _selectedCertificateSettings = new();

        /// <summary>
        /// Row state: the binding being edited, plus one error flag and one message for each of the
        /// four field groups. The flag shows or hides the error row and the message fills it.
        /// </summary>
        private sealed class ViewModel
        {
            public bool IsIPError { get; set; }

            public bool IsPortError { get; set; }

            public bool IsHostError { get; set; }

            public bool IsCertificateError { get; set; }

            /// <summary>
            /// Removes this row from the view model list and its binding from the host settings.
            /// Both removals use the instances this row holds, so the two lists stay aligned.
            /// </summary>
            public void Remove(List<ViewModel> viewModels, IISHostSettings settings)
            {
                viewModels.Remove(this);
                settings.Bindings.Remove(Binding);
            }

            /// <summary>
            /// OnInitialized and AddNewBinding replace this default with a binding that also sits
            /// in Settings.Bindings.
            /// </summary>
            public IISBindingSettings Binding { get; set; } = new();

            /// <summary>
            /// Messages start empty. Only ValidateBinding overwrites them, and nothing clears them.
            /// </summary>
            public string IPValidationError { get; set; } = string.Empty;

            public string PortValidationError { get; set; } = string.Empty;

            public string HostValidationError { get; set; } = string.Empty;

            public string CertificateValidationError { get; set; } = string.Empty;
        }

        /// <summary>
        /// Host settings whose Bindings list this component edits in place. The list may be empty
        /// on entry, in which case OnInitialized adds a binding.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public required IISHostSettings Settings { get; set; }

        /// <summary>
        /// Signalled after typed edits, schema changes and closing the certificate editor; the
        /// handler comes from the parent that supplies this parameter.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public required EventCallback OnRequestValidation { get; set; }

        /// <summary>
        /// Set by dependency injection after construction; default! only silences the nullable
        /// warning until then.
        /// </summary>
        [Inject] 
        private ILogEvents LogEvents { get; set; } = default!;

        /// <summary>
        /// Points the shared editor at this row's certificate settings and shows it. The next
        /// render passes them in as the editor's Settings parameter.
        /// </summary>
        private void OpenCertificateSelector(ViewModel viewModel)
        {
            _selectedCertificateSettings = viewModel.Binding.CertificateSettings;
            _showCertificateSelector = true;
        }

        /// <summary>
        /// Hides the editor and signals validation so the row's certificate error can reflect what
        /// was done in the editor.
        /// </summary>
        private void OnCloseHandler()
        {
            _showCertificateSelector = false;
            OnRequestValidation.InvokeAsync();
        }
    }
}
