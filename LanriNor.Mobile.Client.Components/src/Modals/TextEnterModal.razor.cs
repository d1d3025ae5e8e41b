/*
 * Shows a text-entry dialog by building its render tree in code: an always-visible MudDialog with
 * an icon and Title, one text field bound to Text, and OK and Cancel buttons. Each edit in the
 * field updates Text and re-renders, so the OK button's disabled state follows the current text.
 * Either button closes the dialog through the reference captured during rendering, then hands the
 * outcome and the current Text to the OnClose callback.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.Components.Modals;

public class TextEnterModal : ComponentBase
{
    /// <summary>
    /// A new GUID per instance gives each dialog's text field its own id attribute value.
    /// </summary>
    private readonly string _inputId = Guid.NewGuid().ToString();

    [Inject]
    private IStringLocalizer<Translations> Localize { get; set; }

    [Parameter]
    [EditorRequired]
    public string Title { get; set; }

    [Parameter]
    public string Text { get; set; } = string.Empty;

    [Parameter]
    public bool AllowEmptyText { get; set; }

    [Parameter]
    [EditorRequired]
    public EventCallback<TextModalCloseEventArgs> OnClose { get; set; }

    /// <summary>
    /// Set by the reference capture at the end of rendering, so it is null until the first render
    /// completes; the handlers guard with ?. for that case.
    /// </summary>
    private MudDialog _dialog;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so Blazor's diffing can match each frame to the same
        // source position across renders.
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "Visible", true);
        // The close button, Escape and backdrop clicks are all turned off, so the dialog can only
        // be left through the OK or Cancel button, which report through OnClose.
        builder.AddComponentParameter(2, "Options", new DialogOptions
        {
            MaxWidth = MaxWidth.ExtraSmall,
            FullWidth = true,
            CloseButton = false,
            CloseOnEscapeKey = false,
            BackdropClick = false
        });

        builder.AddAttribute(3, "TitleContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenElement(4, "div");
            titleBuilder.AddAttribute(5, "class", "text-enter-modal-header wtm-no-wrap-text");
            titleBuilder.AddMarkupContent(6, "<div class=\"fa fa-solid fa-circle-info text-enter-modal-title-icon\"></div>\n            ");
            titleBuilder.AddContent(7, Title);
            titleBuilder.CloseElement();
        }));

        builder.AddAttribute(8, "DialogContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<MudTextField<string>>(9);
            contentBuilder.AddComponentParameter(10, "Style", "width:20rem");
            contentBuilder.AddComponentParameter(11, "Variant", Variant.Outlined);
            contentBuilder.AddComponentParameter(12, "Margin", Margin.Dense);
            contentBuilder.AddComponentParameter(13, "AutoFocus", true);
            contentBuilder.AddAttribute(14, "id", _inputId);
            contentBuilder.AddComponentParameter(15, "Value", Text);
            // The callback is bound to this component, so after Text is assigned the component
            // re-renders and the OK button's Disabled value is computed again.
            contentBuilder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Text = value; }));
            contentBuilder.CloseComponent();
        }));

        builder.AddAttribute(17, "DialogActions", (RenderFragment)(actionsBuilder =>
        {
            actionsBuilder.OpenComponent<MudButton>(18);
            actionsBuilder.AddComponentParameter(19, "Class", "popup-button my-1 ms-2");
            actionsBuilder.AddComponentParameter(20, "Variant", Variant.Filled);
            actionsBuilder.AddComponentParameter(21, "Color", Color.Primary);
            actionsBuilder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OkClickHandlerAsync));
            // With AllowEmptyText false, Text "" gives Disabled true and Text "a" gives false;
            // with AllowEmptyText true the button is never disabled.
            actionsBuilder.AddComponentParameter(23, "Disabled", !AllowEmptyText && string.IsNullOrEmpty(Text));
            actionsBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(okBuilder =>
            {
                okBuilder.AddContent(25, Localize[Translations.Messages_General_Ok].Value);
            }));
            actionsBuilder.CloseComponent();

            actionsBuilder.AddMarkupContent(26, "\n        ");

            actionsBuilder.OpenComponent<MudButton>(27);
            actionsBuilder.AddComponentParameter(28, "Class", "popup-button my-1 ms-2");
            actionsBuilder.AddComponentParameter(29, "Variant", Variant.Filled);
            actionsBuilder.AddComponentParameter(30, "Color", Color.Error);
            actionsBuilder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClickHandlerAsync));
            actionsBuilder.AddAttribute(32, "ChildContent", (RenderFragment)(cancelBuilder =>
            {
                cancelBuilder.AddContent(33, Localize[Translations.Messages_General_Cancel].Value);
            }));
            actionsBuilder.CloseComponent();
        }));

        builder.AddComponentReferenceCapture(34, component => _dialog = (MudDialog)component);
        builder.CloseComponent();
    }

    private async Task OkClickHandlerAsync()
    {
        // Closes the dialog with a null result; the outcome goes only through OnClose, and nothing
        // is reported when no delegate is bound.
        _dialog?.CloseAsync((DialogResult)null);
        if (OnClose.HasDelegate)
        {
            await OnClose.InvokeAsync(new TextModalCloseEventArgs(TextModalCloseReason.OK, Text));
        }
    }

    private async Task CancelClickHandlerAsync()
    {
        // Cancel still passes the current Text, so the caller receives whatever was typed before
        // cancelling.
        _dialog?.CloseAsync((DialogResult)null);
        if (OnClose.HasDelegate)
        {
            await OnClose.InvokeAsync(new TextModalCloseEventArgs(TextModalCloseReason.Cancel, Text));
        }
    }
}
