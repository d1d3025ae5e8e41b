/*
 * Renders only the Login component, so any page that uses this layout shows the login view.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Mobile.Client.UI.Pages.Authentication;

namespace LanriNor.Mobile.Client.UI.Shared
{
    public class UnauthorizedLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Login>(0);
            builder.CloseComponent();
        }
    }
}
