/*
 * Draws the window only while Visible is true, as a fixed box near the top centre holding the
 * header text, an optional close button and the body template. The close button only raises
 * Closed, and AllowDrag, CloseOnEscape and SizeMode are accepted but have no effect.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public enum SizeMode { Small, Medium, Large }

public interface IPopupElementInfo { }

public class WindowClosedEventArgs : EventArgs { }

/// <summary>A fixed-position window with a header, a close button and a body; drag and resize are not rebuilt.</summary>
public class DxWindow : ComponentBase, IPopupElementInfo
{
    [Parameter] public bool AllowDrag { get; set; }
    [Parameter] public bool AllowDragByHeaderOnly { get; set; }
    [Parameter] public bool AllowResize { get; set; }
    [Parameter] public bool ShowCloseButton { get; set; }
    [Parameter] public bool CloseOnEscape { get; set; }
    [Parameter] public bool Scrollable { get; set; }
    [Parameter] public string? HeaderText { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Height { get; set; }
    [Parameter] public bool Visible { get; set; }
    [Parameter] public SizeMode? SizeMode { get; set; }
    [Parameter] public EventCallback<WindowClosedEventArgs> Closed { get; set; }
    [Parameter] public RenderFragment<IPopupElementInfo>? BodyContentTemplate { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (!Visible) return;
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "dxbl-window");
        b.AddAttribute(2, "style", $"position:fixed;z-index:1500;top:5%;left:50%;transform:translateX(-50%);width:{Width};height:{Height};max-width:95vw;max-height:90vh;display:flex;flex-direction:column;background:#fff;border:1px solid #999;box-shadow:0 4px 16px #0006;{(AllowResize ? "resize:both;" : "")}overflow:{(Scrollable ? "auto" : "hidden")}");
        b.OpenElement(3, "div");
        b.AddAttribute(4, "style", "display:flex;justify-content:space-between;padding:6px 10px;border-bottom:1px solid #ccc;font-weight:bold");
        b.AddContent(5, HeaderText);
        if (ShowCloseButton)
        {
            b.OpenElement(6, "span");
            b.AddAttribute(7, "class", "dxbl-window-close");
            b.AddAttribute(8, "style", "cursor:pointer");
            b.AddAttribute(9, "onclick", EventCallback.Factory.Create(this, () => Closed.InvokeAsync(new WindowClosedEventArgs())));
            b.AddContent(10, "✕");
            b.CloseElement();
        }
        b.CloseElement();
        b.OpenElement(11, "div");
        b.AddAttribute(12, "style", "flex:1;min-height:0;padding:6px");
        b.AddContent(13, BodyContentTemplate?.Invoke(this));
        b.CloseElement();
        b.CloseElement();
    }
}

public static class DxResourceManager
{
    /// <summary>The stand-in needs no scripts, so nothing is registered.</summary>
    public static RenderFragment RegisterScripts() => _ => { };
}
