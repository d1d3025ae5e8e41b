/*
 * Renders a component-search dialog whose content is built directly in the render tree. The typed
 * search text is kept in a field and handed to ToolRequestorComponentsGridView on each render, and
 * the grid reports chosen parts back. A chosen Part is forwarded unchanged to the parent through
 * OnAddComponent. The title-bar close button, Escape and the Close action all end in HandleClose,
 * which closes the captured dialog and then notifies OnClose.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Threading.Tasks;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Domain.Models;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Microsoft.AspNetCore.Components;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics
{
    public class ToolRequestorSearchComponentsModal : WtComponentBase
    {
        /// <summary>
        /// Starts empty and is replaced on every keystroke, because the text field is Immediate;
        /// the next render passes the new value to the grid.
        /// </summary>
        string _searchText = string.Empty;
        /// <summary>
        /// Assigned by the reference capture once the dialog has rendered; until then it is null
        /// despite the initializer, so HandleClose reaches it through a null-conditional call.
        /// </summary>
        MudDialog _dialog = default!;

        /// <summary>
        /// Used both as the grid wrapper's element id and as the grid's GridParentId, so the two
        /// must stay the same value.
        /// </summary>
        private const string _gridParentId = "toolRequestorComponentsGridParent";

        [Parameter, EditorRequired]
        public required EventCallback<Part> OnAddComponent { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback OnClose { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals tied to each source position so the renderer can
            // diff frames between renders; they must not be computed.
            builder.OpenComponent<MudDialog>(0);
            builder.AddAttribute(1, "Visible", true);
            // Visible is always true, so the dialog shows whenever this component is rendered; a
            // change to false from the close button or Escape is routed to HandleClose.
            builder.AddAttribute(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible =>
            {
                if (!visible)
                {
                    HandleClose();
                }
            }));
            // BackdropClick is false, so clicking outside the dialog does not close it; only the
            // close button, Escape or the Close action do.
            builder.AddAttribute(3, "Options", new DialogOptions
            {
                MaxWidth = MaxWidth.Medium,
                FullWidth = true,
                CloseButton = true,
                CloseOnEscapeKey = true,
                BackdropClick = false
            });
            builder.AddAttribute(4, "TitleContent", (RenderFragment)(title =>
            {
                title.OpenComponent<MudText>(5);
                title.AddAttribute(6, "Typo", Typo.h6);
                title.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(8, (string)Localize[Translations.Components_Search_Text]);
                }));
                title.CloseComponent();
            }));
            builder.AddAttribute(9, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "wtr-dialog-search-row");

                content.OpenElement(12, "div");
                content.AddAttribute(13, "class", "wtr-dialog-search-field");
                content.OpenComponent<MudTooltip>(14);
                content.AddAttribute(15, "Text", (string)Localize[Translations.Components_Name_Placeholder]);
                content.AddAttribute(16, "ChildContent", (RenderFragment)(field =>
                {
                    field.OpenComponent<MudTextField<string>>(17);
                    field.AddAttribute(18, "Placeholder", (string)Localize[Translations.Components_Name_Placeholder]);
                    field.AddAttribute(19, "Clearable", true);
                    field.AddAttribute(20, "Immediate", true);
                    field.AddAttribute(21, "Variant", Variant.Outlined);
                    field.AddAttribute(22, "Margin", Margin.Dense);
                    field.AddAttribute(23, "Value", _searchText);
                    field.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchText = value));
                    field.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(25, "div");
                content.AddAttribute(26, "class", "wtr-dialog-search-hint");
                content.OpenComponent<MudText>(27);
                content.AddAttribute(28, "Typo", Typo.body2);
                content.AddAttribute(29, "ChildContent", (RenderFragment)(hint =>
                {
                    hint.AddContent(30, (string)Localize[Translations.General_AutoSearchMin_Text]);
                }));
                content.CloseComponent();
                content.CloseElement();

                content.CloseElement();

                // No filtering happens here; the grid receives the current search text and decides
                // what to show.
                content.OpenElement(31, "div");
                content.AddAttribute(32, "id", _gridParentId);
                content.AddAttribute(33, "class", "wtr-dialog-grid-row");
                content.OpenComponent<ToolRequestorComponentsGridView>(34);
                content.AddAttribute(35, "GridParentId", _gridParentId);
                content.AddAttribute(36, "SearchTextValue", _searchText);
                content.AddAttribute(37, "OnAddComponent", EventCallback.Factory.Create<Part>(this, HandleAddComponent));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.AddAttribute(38, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudButton>(39);
                actions.AddAttribute(40, "Variant", Variant.Outlined);
                // Shares HandleClose with the title-bar close path, so both paths give the parent
                // the same notification.
                actions.AddAttribute(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClose));
                actions.AddAttribute(42, "ChildContent", (RenderFragment)(label =>
                {
                    label.AddContent(43, (string)Localize[Translations.Jobs_Close_Button]);
                }));
                actions.CloseComponent();
            }));
            // Added after every attribute and before the component is closed, because the render
            // tree requires attributes to precede other frames.
            builder.AddComponentReferenceCapture(44, reference => _dialog = (MudDialog)reference);
            builder.CloseComponent();
        }

        private Task HandleAddComponent(Part part)
        {
            // Returns the parent's task without closing the dialog, so several parts can be added
            // in one session.
            return OnAddComponent.InvokeAsync(part);
        }

        private void HandleClose()
        {
            _dialog?.CloseAsync();
            // The parent is notified only if it bound a handler.
            if (OnClose.HasDelegate)
            {
                OnClose.InvokeAsync();
            }
        }
    }
}
