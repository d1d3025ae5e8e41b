/*
 * Blazor component that renders its ChildContent only while Show is true; when Show is false, or
 * ChildContent is null, it renders nothing, and the content returns on the next render after Show
 * turns true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Mobile.Client.Components;

public class DisplayIf : ComponentBase
{
    [Parameter] public bool Show { get; set; }

    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Show)
        {
            builder.AddContent(0, ChildContent);
        }
    }
}
