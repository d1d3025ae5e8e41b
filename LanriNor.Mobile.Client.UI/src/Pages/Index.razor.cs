/*
 * Renders the root page as a page title, a heading and a paragraph that joins a localized label to
 * the name of the current site from the shared application context. On initialization it registers
 * "Home" and a fixed identifier with the page path service.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Features;

namespace LanriNor.Mobile.Client.UI.Pages
{
    [Route("/")]
    public class Index : ComponentBase
    {
        [Inject]
        private IApplicationContext AppContext { get; set; }

        [Inject]
        private PagePathService PagePathService { get; set; }

        [Inject]
        private IStringLocalizer<Translations> Localize { get; set; }

        /// <summary>
        /// The render tree is built by hand, so each sequence number must stay fixed and unique for
        /// the diffing to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, nameof(PageTitle.ChildContent), (RenderFragment)(title =>
            {
                title.AddContent(2, "Index - LanriNor Mobile");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");
            builder.AddMarkupContent(4, "<h1>LanriNor Mobile</h1>\n\n");
            builder.OpenElement(5, "p");
            builder.AddAttribute(6, "style", "font-size: 16px");
            builder.AddContent(7, Localize[Translations.Index_SelectedSite_Text].Value);
            builder.AddContent(8, " ");
            // When no site is selected, the null-conditional yields null and the paragraph shows
            // only the label and the trailing space.
            builder.AddContent(9, AppContext.CurrentSite?.Name);
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // This runs once before the first render, so the path data is already set when the
            // page is first drawn.
            PagePathService.SetPathData("Home", "5e0e2e5d002aba4c6fd6c9c6de892bd68891f1cc");
        }
    }
}
