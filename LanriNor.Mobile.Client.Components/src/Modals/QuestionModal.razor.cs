/*
 * Asks the user a question in a MudBlazor dialog that has up to four buttons (Yes, No, Ok,
 * Cancel), each shown by its own flag. The parent learns which button was pressed from the reason
 * passed to `OnClose`. The options turn off the close icon, Escape and backdrop clicks, so the
 * buttons are the only way out. `AddActionButton` builds every button the same way. Each click
 * handler closes the captured dialog and then raises `OnClose` with its own reason.
 */
using System;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using MudBlazor;

using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.Components.Modals
{
    public class QuestionModal : ComponentBase
    {
        [Parameter, EditorRequired]
        public string Title { get; set; }

        /// <summary>
        /// The empty default gives an empty scrollable body when no text is supplied.
        /// </summary>
        [Parameter]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// Ok and Cancel are shown by default, while Yes and No must be turned on.
        /// </summary>
        [Parameter]
        public bool IsOkAllowed { get; set; } = true;

        [Parameter]
        public bool IsYesAllowed { get; set; }

        [Parameter]
        public bool IsNoAllowed { get; set; }

        [Parameter]
        public bool IsCancelAllowed { get; set; } = true;

        [Parameter, EditorRequired]
        public EventCallback<QuestionModalCloseReason> OnClose { get; set; }

        [Inject]
        private IStringLocalizer<Translations> Localize { get; set; }

        private MudDialog _dialog;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            // Visibility is fixed at true. The dialog closes through `CloseAsync` in the handlers,
            // not through this parameter.
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Options", new DialogOptions
            {
                MaxWidth = MaxWidth.ExtraSmall,
                FullWidth = true,
                CloseButton = false,
                CloseOnEscapeKey = false,
                BackdropClick = false,
            });
            builder.AddAttribute(3, "TitleContent", (RenderFragment)(title =>
            {
                title.OpenElement(0, "div");
                title.AddAttribute(1, "class", "default-modal-header wtm-no-wrap-text");
                // `Title` is added as content rather than markup, so it is rendered as text after
                // the icon.
                title.AddMarkupContent(2, "<div class=\"fa fa-solid fa-circle-info default-modal-title-icon\"></div>\n            ");
                title.AddContent(3, Title);
                title.CloseElement();
            }));
            builder.AddAttribute(4, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "wtm-scroll-y");
                // This caps the body at 9.375rem, which is 150px with a 16px root font size.
                content.AddAttribute(2, "style", "max-height:9.375rem");
                content.AddContent(3, Text);
                content.CloseElement();
            }));
            builder.AddAttribute(5, "DialogActions", (RenderFragment)(actions =>
            {
                // Buttons always appear in the order Yes, No, Ok, Cancel. For example, setting
                // `IsYesAllowed` and `IsNoAllowed` while keeping the defaults shows all four
                // buttons.
                if (IsYesAllowed)
                {
                    AddActionButton(actions, 0, Color.Success, YesClickHandler, Translations.Messages_General_Yes);
                }
                if (IsNoAllowed)
                {
                    AddActionButton(actions, 1, Color.Warning, NoClickHandler, Translations.Messages_General_No);
                }
                if (IsOkAllowed)
                {
                    AddActionButton(actions, 2, Color.Info, OkClickHandler, Translations.Messages_General_Ok);
                }
                if (IsCancelAllowed)
                {
                    AddActionButton(actions, 3, Color.Error, CancelClickHandler, Translations.Messages_General_Cancel);
                }
            }));
            // This captures the dialog after render so the handlers can close it. The handlers use
            // null-conditional calls because the reference may not be set yet.
            builder.AddComponentReferenceCapture(6, value => _dialog = (MudDialog)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The region gives each button its own sequence numbering from 0. Using the outer sequence
        /// 0–3 per button lets the diff match the same button across renders even when other flags
        /// change which buttons are present.
        /// </summary>
        private void AddActionButton(RenderTreeBuilder builder, int sequence, Color color, Action onClick, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Class", "popup-button my-1 ms-2");
            builder.AddComponentParameter(2, "Variant", Variant.Filled);
            builder.AddComponentParameter(3, "Color", color);
            builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(text =>
            {
                // The key is looked up on every render, so a new text resolved by the localizer
                // shows up the next time the dialog renders.
                text.AddContent(0, Localize[textKey].Value);
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The four handlers differ only in the reason they send. Neither `CloseAsync` nor
        /// `InvokeAsync` is awaited, so the handler returns before either completes.
        /// </summary>
        private void OkClickHandler()
        {
            _dialog?.CloseAsync();

            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync(QuestionModalCloseReason.Ok);
            }
        }

        private void YesClickHandler()
        {
            _dialog?.CloseAsync();

            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync(QuestionModalCloseReason.Yes);
            }
        }

        private void NoClickHandler()
        {
            _dialog?.CloseAsync();

            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync(QuestionModalCloseReason.No);
            }
        }

        private void CancelClickHandler()
        {
            _dialog?.CloseAsync();

            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync(QuestionModalCloseReason.Cancel);
            }
        }
    }
}
