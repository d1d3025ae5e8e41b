/*
 * Shows a modal error dialog with a title, a scrollable message and one localized OK button, and
 * fills in a localized title and message when the parent passes blank ones. Those defaults are set
 * after the first render, and a second render then shows them. While rendering, the component
 * captures its MudDialog instance, and Close uses that reference to shut the dialog before
 * notifying the parent through OnClose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.Components.Modals
{
    public sealed class GeneralErrorModal : ComponentBase
    {
        /// <summary>
        /// Null until the reference capture in BuildRenderTree runs, which is why Close reaches it
        /// with a null-conditional call.
        /// </summary>
        private MudDialog _dialog = default!;

        [Parameter]
        public string Title { get; set; } = default!;

        [Parameter]
        public string Message { get; set; } = default!;

        [Parameter]
        public EventCallback OnClose { get; set; }

        [Inject]
        private IStringLocalizer<Translations> Localize { get; set; } = default!;

        /// <summary>
        /// Only the first render applies defaults, and null, empty or whitespace-only values count
        /// as missing, so a Title of "  " is replaced with the localized general title.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (string.IsNullOrWhiteSpace(Title))
                {
                    Title = (string)Localize[Translations.Messages_General_Title];
                }

                if (string.IsNullOrWhiteSpace(Message))
                {
                    Message = (string)Localize[Translations.Messages_General_Message];
                }

                // The first render has already drawn the blank values, so this queues another
                // render that shows the defaults.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Wired to the OK button; the dialog options below turn off the close button, Escape and
        /// backdrop clicks, so this is the only way the dialog closes from its own UI.
        /// </summary>
        private void Close()
        {
            _dialog?.CloseAsync();

            // Skips the callback when the parent bound no handler.
            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync();
            }
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudDialog>(0);
            __builder.AddComponentParameter(1, "Visible", true);
            __builder.AddComponentParameter(2, "Options", new DialogOptions() { MaxWidth = MaxWidth.ExtraSmall, FullWidth = true, CloseButton = false, CloseOnEscapeKey = false, BackdropClick = false });
            __builder.AddAttribute(3, "TitleContent", (Microsoft.AspNetCore.Components.RenderFragment)((titleContentBuilder) =>
            {
                titleContentBuilder.OpenElement(4, "div");
                titleContentBuilder.AddAttribute(5, "class", "d-flex align-center");
                titleContentBuilder.AddMarkupContent(6, "<i class=\"fa fa-solid fa-circle-xmark general-error-modal-icon me-2\"></i>\n            ");
                titleContentBuilder.OpenComponent<MudText>(7);
                titleContentBuilder.AddComponentParameter(8, "Typo", Typo.subtitle1);
                titleContentBuilder.AddComponentParameter(9, "Class", "wtm-no-wrap-text");
                titleContentBuilder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((textBuilder) =>
                {
                    textBuilder.OpenElement(11, "b");
                    textBuilder.AddContent(12, Title);
                    textBuilder.CloseElement();
                }
                ));
                titleContentBuilder.CloseComponent();
                titleContentBuilder.CloseElement();
            }
            ));
            __builder.AddAttribute(13, "DialogContent", (Microsoft.AspNetCore.Components.RenderFragment)((dialogContentBuilder) =>
            {
                dialogContentBuilder.OpenElement(14, "div");
                // A message taller than the maximum height scrolls inside this box instead of
                // making the dialog taller.
                dialogContentBuilder.AddAttribute(15, "class", "wtm-scroll-y");
                dialogContentBuilder.AddAttribute(16, "style", "max-height:9.375rem;");
                dialogContentBuilder.OpenComponent<MudText>(17);
                dialogContentBuilder.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((textBuilder) =>
                {
                    textBuilder.AddContent(19, Message);
                }
                ));
                dialogContentBuilder.CloseComponent();
                dialogContentBuilder.CloseElement();
            }
            ));
            __builder.AddAttribute(20, "DialogActions", (Microsoft.AspNetCore.Components.RenderFragment)((dialogActionsBuilder) =>
            {
                dialogActionsBuilder.OpenComponent<MudButton>(21);
                dialogActionsBuilder.AddComponentParameter(22, "Variant", Variant.Filled);
                dialogActionsBuilder.AddComponentParameter(23, "Color", Color.Primary);
                // Binds the click to Close with this component as the receiver, so Blazor
                // re-renders this component after the click is handled.
                dialogActionsBuilder.AddComponentParameter(24, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Close));
                dialogActionsBuilder.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((buttonBuilder) =>
                {
                    // The button text is looked up again on every render, and unlike Title and
                    // Message the parent cannot override it.
                    buttonBuilder.AddContent(26, (string)Localize[Translations.Messages_General_Ok]);
                }
                ));
                dialogActionsBuilder.CloseComponent();
            }
            ));
            // Runs when the MudDialog instance is created and stores it for Close.
            __builder.AddComponentReferenceCapture(27, (reference) =>
            {
                _dialog = (MudDialog)reference;
            }
            );
            __builder.CloseComponent();
        }
    }
}
