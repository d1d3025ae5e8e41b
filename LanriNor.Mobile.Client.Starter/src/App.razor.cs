using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Starter.Shared;

namespace LanriNor.Mobile.Client.Starter;

/// <summary>
/// Provides the root application component, configures global resources, and defines the application's main UI structure.
/// </summary>
/// <remarks>This component sets up the main layout and navigation for the app, including global error handling,
/// routing, and theme support. It is typically used as the entry point for a Blazor application, where it wraps
/// routing and layout components to provide a consistent user experience. Developers can use this component to
/// customize application-wide settings such as resource registration and global error boundaries.</remarks>
public class App: ComponentBase {
    /// <summary>
    /// The sequence numbers passed to the builder must stay constant per source position so the
    /// diff algorithm can match frames between renders; renumbering them dynamically forces full
    /// re-creation of the subtree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        // DevExpress scripts are registered first so they are in place before any DevExpress
        // component inside the router renders.
        builder.AddContent(0, DxResourceManager.RegisterScripts());
        builder.AddMarkupContent(1, "\n\n");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "index-main-layout wtm-scroll-y wtm-max-width");
        builder.AddMarkupContent(4, "<div class=\"global-background\" style=\"background-image: url('_content/LanriNor.Mobile.Client.Components/assets/wtbg.jpg')\"></div>\n\n    ");
        // The error boundary wraps the router, so an exception in any routed page or its layout is
        // caught here, while the MUD providers below stay outside it and keep working to show the
        // error dialog.
        builder.OpenComponent<AppErrorBoundary>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(routerBuilder => {
            routerBuilder.OpenComponent<Router>(7);
            routerBuilder.AddComponentParameter(8, "AppAssembly", typeof(App).Assembly);
            routerBuilder.AddComponentParameter(34, "AdditionalAssemblies", new[] { typeof(LanriNor.Mobile.Client.Docs.ServiceCollectionExtension).Assembly });
            routerBuilder.AddAttribute(9, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder => {
                foundBuilder.OpenComponent<RouteView>(10);
                foundBuilder.AddComponentParameter(11, "RouteData", routeData);
                foundBuilder.AddComponentParameter(12, "DefaultLayout", typeof(MainLayout));
                foundBuilder.CloseComponent();
                foundBuilder.AddMarkupContent(13, "\n                ");
                // After each navigation, focus moves to the first h1 of the new page, which helps
                // screen reader users notice the page change.
                foundBuilder.OpenComponent<FocusOnNavigate>(14);
                foundBuilder.AddComponentParameter(15, "RouteData", routeData);
                foundBuilder.AddComponentParameter(16, "Selector", "h1");
                foundBuilder.CloseComponent();
            }));
            // Unmatched addresses still render inside MainLayout, so the version title and page
            // body structure match normal pages.
            routerBuilder.AddAttribute(17, "NotFound", (RenderFragment)(notFoundBuilder => {
                notFoundBuilder.OpenComponent<PageTitle>(18);
                notFoundBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(20, "Not found")));
                notFoundBuilder.CloseComponent();
                notFoundBuilder.AddMarkupContent(21, "\n                ");
                notFoundBuilder.OpenComponent<LayoutView>(22);
                notFoundBuilder.AddComponentParameter(23, "Layout", typeof(MainLayout));
                notFoundBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(layoutBuilder =>
                    layoutBuilder.AddMarkupContent(25, "<p role=\"alert\">Sorry, there's nothing at this address.</p>")));
                notFoundBuilder.CloseComponent();
            }));
            routerBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(26, "\n\n");
        // These providers are siblings of the layout div rather than children, so popovers,
        // dialogs and snackbars are not clipped by the scrolling container.
        builder.OpenComponent<MudThemeProvider>(27);
        builder.CloseComponent();
        builder.AddMarkupContent(28, "\n");
        builder.OpenComponent<MudPopoverProvider>(29);
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n");
        builder.OpenComponent<MudDialogProvider>(31);
        builder.CloseComponent();
        builder.AddMarkupContent(32, "\n");
        builder.OpenComponent<MudSnackbarProvider>(33);
        builder.CloseComponent();
    }
}
