/*
 * Hosts FileLogViewerComponent in a small DevExpress window that the user can drag by its header
 * and resize, with a localized header text, and passes LogFileName straight through to the viewer.
 * Visibility is fixed to shown, and the window's Closed event is forwarded to OnClose.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Mobile.Client.Domain.Localization;


namespace LanriNor.Mobile.Client.Starter.Components;

public class FileLogViewerDialog : WtComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<DxWindow>(0);
        __builder.AddComponentParameter(1, "AllowDrag", true);
        __builder.AddComponentParameter(2, "ShowCloseButton", true);
        __builder.AddComponentParameter(3, "HeaderText", Localize[Translations.Starter_FileLogViewer_Title].Value);
        __builder.AddComponentParameter(4, "Width", "59.375rem");
        __builder.AddComponentParameter(5, "Height", "37.5rem");
        // Visible is hard-coded, so the window is shown whenever this component is rendered and
        // cannot be hidden through this parameter.
        __builder.AddComponentParameter(6, "Visible", true);
        __builder.AddComponentParameter(7, "AllowDragByHeaderOnly", true);
        __builder.AddComponentParameter(8, "AllowResize", true);
        __builder.AddComponentParameter(9, "Scrollable", false);
        // OnClose is wrapped as the Closed handler with this component as receiver, and the
        // window's close arguments are not passed on.
        __builder.AddComponentParameter(10, "Closed", EventCallback.Factory.Create<WindowClosedEventArgs>(this, OnClose));
        // With Escape disabled, the close button enabled above is the only built-in way to close
        // the window.
        __builder.AddComponentParameter(11, "CloseOnEscape", false);
        __builder.AddComponentParameter(12, "SizeMode", (SizeMode?)SizeMode.Small);
        // The template ignores its popup context argument and only renders the viewer.
        __builder.AddAttribute(13, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
        {
            bodyBuilder.OpenComponent<FileLogViewerComponent>(14);
            bodyBuilder.AddComponentParameter(15, "LogFileName", LogFileName);
            bodyBuilder.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    // === Parameters ===

    [Parameter, EditorRequired] public required string LogFileName { get; set; }

    /// <summary>
    /// Marked required, so callers must supply a close handler when creating the dialog.
    /// </summary>
    [Parameter, EditorRequired] public required EventCallback OnClose { get; set; }
}
