using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using LanriNor.Mobile.Client.Starter.Utils;

namespace LanriNor.Mobile.Client.Starter.Shared;

/// <summary>
/// Provides the main layout structure for a Blazor application, defining the page title and content placement.
/// </summary>
/// <remarks>Use MainLayout as the primary layout component in Blazor applications to ensure consistent page
/// structure, including a dynamic page title based on the current version. This component is typically referenced in
/// the <c>App.razor</c> or routing configuration to wrap application content. The page title is managed via
/// the <see cref="PageTitle"/> component and reflects the latest application version.</remarks>
public class MainLayout : LayoutComponentBase {
    /// <summary>
    /// Every page using this layout gets the same title, for example "LanriNor WebApp Manager "
    /// followed by ServerUtils.Version.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            titleBuilder.AddContent(2, "LanriNor WebApp Manager " + ServerUtils.Version)));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");
        // Body is the routed page content; it is null when the layout is rendered without a page.
        builder.AddContent(4, this.Body);
    }
}
