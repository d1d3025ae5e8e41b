/*
 * Shows a PDF, given as a byte array, in a DevExpress PDF viewer inside a MudBlazor dialog whose
 * render tree is built by hand. The dialog stays open while `_isVisible` is true. The OK button,
 * the dialog's close icon and the Escape key all lead to `Close`. `Close` clears that flag, asks
 * the captured dialog to close and then notifies the parent through `OnClose`. A style block
 * rendered after the dialog gives it its height and lets the viewer fill the content area.
 */
using DevExpress.Blazor.PdfViewer;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using MudBlazor;

using LanriNor.Mobile.Client.Domain.Localization;

#pragma warning disable BL0005

namespace LanriNor.Mobile.Client.Components.Modals
{
    public class PdfViewerModal : ComponentBase
    {
        /// <summary>
        /// The selector matches the `Class` value given to the dialog. It fixes the dialog at 90vh
        /// and lets the content area flex into the remaining space. `min-height: 0` allows that
        /// flex child to shrink instead of overflowing.
        /// </summary>
        private const string DialogStyle =
            "<style>\n" +
            "    .wtm-dialog-pdf {\n" +
            "        height: 90vh;\n" +
            "    }\n\n" +
            "        .wtm-dialog-pdf .mud-dialog-content {\n" +
            "            flex: 1;\n" +
            "            overflow: hidden;\n" +
            "            min-height: 0;\n" +
            "        }\n" +
            "</style>";

        [Parameter, EditorRequired]
        public byte[] PdfDocumentContent { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback OnClose { get; set; }

        [Inject]
        private IStringLocalizer<Translations> Localize { get; set; }

        /// <summary>
        /// Built once per instance and reused on every render. Backdrop clicks are off, so the
        /// close icon, Escape and the OK button are the ways out.
        /// </summary>
        private readonly DialogOptions _dialogOptions = new()
        {
            MaxWidth = MaxWidth.ExtraLarge,
            FullWidth = true,
            CloseButton = true,
            CloseOnEscapeKey = true,
            BackdropClick = false,
        };

        private MudDialog _dialog;

        /// <summary>
        /// Starts true so the dialog opens on first render. Only `Close` changes it, and it never
        /// goes back to true.
        /// </summary>
        private bool _isVisible = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            builder.AddComponentParameter(1, "Visible", _isVisible);
            // Passing `false` here routes a hide requested by the dialog itself through `Close`.
            // That keeps `_isVisible` in step and still notifies the parent.
            builder.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool visible) =>
            {
                if (!visible)
                {
                    Close();
                }
            }));
            builder.AddComponentParameter(3, "Class", "wtm-dialog-pdf");
            builder.AddComponentParameter(4, "Options", _dialogOptions);
            builder.AddAttribute(5, "TitleContent", (RenderFragment)(title =>
            {
                title.OpenComponent<MudText>(0);
                title.AddComponentParameter(1, "Typo", Typo.subtitle1);
                title.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(0, "<b>Report Viewer</b>");
                }));
                title.CloseComponent();
            }));
            builder.AddAttribute(6, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DxPdfViewer>(0);
                content.AddComponentParameter(1, "CssClass", "wtm-max-width wtm-max-height");
                // The bytes are handed over as they are on every render.
                content.AddComponentParameter(2, "DocumentContent", PdfDocumentContent);
                content.AddComponentParameter(3, "ZoomLevel", 1d);
                content.CloseComponent();
            }));
            builder.AddAttribute(7, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudButton>(0);
                actions.AddComponentParameter(1, "Variant", Variant.Filled);
                actions.AddComponentParameter(2, "Color", Color.Primary);
                actions.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                actions.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(0, Localize[Translations.Messages_General_Ok].Value);
                }));
                actions.CloseComponent();
            }));
            // The reference exists only after the first render, which is why `Close` uses a
            // null-conditional call.
            builder.AddComponentReferenceCapture(8, value => _dialog = (MudDialog)value);
            builder.CloseComponent();
            // Sequence 9 sits outside the dialog component, so the style renders as a sibling of
            // the dialog rather than inside it.
            builder.AddMarkupContent(9, DialogStyle);
        }

        private void Close()
        {
            // Repeated calls become no-ops, so `OnClose` fires at most once per instance.
            if (!_isVisible)
            {
                return;
            }
            _isVisible = false;

            // Neither `CloseAsync` nor `OnClose.InvokeAsync` is awaited, so `Close` returns before
            // either finishes.
            _dialog?.CloseAsync();

            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync();
            }
        }

    }
}
