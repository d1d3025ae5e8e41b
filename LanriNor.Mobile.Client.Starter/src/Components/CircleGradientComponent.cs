/*
 * Draws a small status dot: a wrapper div carries the caller's extra class, tooltip title and
 * inline style, and an inner span gets a color modifier class chosen from Color.
 */
using Microsoft.AspNetCore.Components;

namespace LanriNor.Mobile.Client.Starter.Components;

public class CircleGradientComponent : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // Class is appended after a space, so the default empty Class renders as "badge-dot-target
        // " with a trailing space.
        __builder.AddAttribute(1, "class", "badge-dot-target " + Class);
        __builder.AddAttribute(2, "title", Title);
        __builder.AddAttribute(3, "style", Style);

        __builder.OpenElement(4, "span");
        __builder.AddAttribute(5, "class", "badge-dot " + GetGradientClass());
        __builder.CloseElement();

        __builder.CloseElement();
    }
    // === Parameters ===

    [Parameter] public CircleGradientColor Color { get; set; }
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public string Class { get; set; } = string.Empty;
    [Parameter] public string Style { get; set; } = string.Empty;
    private string GetGradientClass()
    {
        // Red, Green and Yellow each map to their own modifier class; any other Color value falls
        // back to "badge-dot--red".
        return Color switch
        {
            CircleGradientColor.Red => "badge-dot--red",
            CircleGradientColor.Green => "badge-dot--green",
            CircleGradientColor.Yellow => "badge-dot--yellow",
            _ => "badge-dot--red"
        };
    }
}
