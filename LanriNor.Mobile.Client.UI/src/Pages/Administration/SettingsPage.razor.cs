/*
 * Renders the settings page by building its render tree by hand. The tree holds a browser title, a
 * full-size container div, and a MudBlazor tab set whose single panel hosts UserFoldersComponent.
 * The tab caption comes from the inherited Localize lookup. After the first render only, the page
 * passes its path text and a fixed string to the injected PagePathService.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Features;

namespace LanriNor.Mobile.Client.UI.Pages.Administration;

[Route("/settings")]
public class SettingsPage : WtComponentBase
{
    [Inject]
    private PagePathService PagePathService { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // Each sequence number is a constant tied to its call site, so render diffing can match
        // frames between renders.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, "LanriNor Mobile - Settings");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "wtm-max-width wtm-max-height");

        builder.OpenComponent<MudTabs>(6);
        builder.AddComponentParameter(7, "Class", "wtm-max-width wtm-max-height");
        // With false, the content of tabs that are not shown is not kept rendered.
        builder.AddComponentParameter(8, "KeepPanelsAlive", false);
        builder.AddComponentParameter(9, "ApplyEffectsToContainer", true);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(tabsBuilder =>
        {
            tabsBuilder.OpenComponent<MudTabPanel>(11);
            tabsBuilder.AddComponentParameter(12, "Text", (string)Localize[Translations.Settings_UserFolders_Title]);
            tabsBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<UserFoldersComponent>(14);
                panelBuilder.CloseComponent();
            }));
            tabsBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Without this guard, every re-render would set the same path again.
        if (firstRender)
        {
            PagePathService.SetPathData("Administration / Settings /",
                "d9b40be13a3294606bbc5dbf3664a587acd4615b");
        }
    }
}
