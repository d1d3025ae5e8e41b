using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using LanriNor.Mobile.Client.Docs.Application.NavEvents;
using LanriNor.Mobile.Client.Docs.Components;

namespace LanriNor.Mobile.Client.Docs.Shared;

/// <summary>
/// Main layout.
/// </summary>
public partial class MainLayout : IAsyncDisposable
{
    /// <summary>
    /// Is sidebar visible by default. Default width should be 641px.
    /// Smaller than 641px will not show sidebar by default.
    /// </summary>
    private bool _isSidebarVisibleByDefault = true;

    /// <summary>
    /// Show menu.
    /// </summary>
    private bool _showMenu = true;

    /// <summary>
    /// Object reference.
    /// </summary>
    private DotNetObjectReference<MainLayout>? _objRef;

    /// <summary>
    /// Icon classes for hiding the menu.
    /// </summary>
    private const string ICON_TO_HIDE_CLASSES = "fa fa-solid fa-outdent cursor-pointer";

    /// <summary>
    /// Icon classes for showing the menu.
    /// </summary>
    private const string ICON_TO_SHOW_CLASSES = "fa fa-solid fa-indent cursor-pointer";

    /// <summary>
    /// Hidden style.
    /// </summary>
    private const string DISPLAY_NONE_STYLE = "display: none !important;";

    /// <summary>
    /// Grid style.
    /// </summary>
    private const string DISPLAY_GRID_STYLE = "display: grid !important;";

    /// <summary>
    /// Block style.
    /// </summary>
    private const string DISPLAY_BLOCK_STYLE = "display: block !important;";

    /// <summary>
    /// Show hide icon handler.
    /// </summary>
    private string _showHideIconClasses { get; set; } = ICON_TO_HIDE_CLASSES;

    /// <summary>
    /// Side bar style.
    /// </summary>
    private string _sideBarStyle { get; set; } = string.Empty;

    /// <summary>
    /// Side bar cover style.
    /// </summary>
    private string _sideBarCoverStyle { get; set; } = string.Empty;

    /// <summary>
    /// Navigation event.
    /// </summary>
    [Inject]
    private INavEvent NavEvent { get; set; }

    /// <summary>
    /// Javascript.
    /// </summary>
    [Inject]
    private IJSRuntime JS { get; set; }

    /// <summary>
    /// On after render.
    /// </summary>
    /// <param name="firstRender">Is first render?</param>
    /// <returns>A task.</returns>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The JS subscription needs a rendered component, so it is set up once after the first
        // render and never from prerendering.
        if (firstRender)
        {
            _objRef = DotNetObjectReference.Create(this);
            // The resize service returns the current browser width right away, so the initial
            // sidebar state matches the viewport before any resize happens.
            var browserWidth = await JS.InvokeAsync<int>("ResizeService.subscribe", _objRef);

            // 641px is the breakpoint; a 640px wide window starts with the menu collapsed.
            _isSidebarVisibleByDefault = browserWidth >= 641;

            if (!_isSidebarVisibleByDefault)
            {
                _showHideIconClasses = ICON_TO_SHOW_CLASSES;
                _showMenu = false;
                // Required because changes made in OnAfterRenderAsync do not trigger another
                // render by themselves.
                this.StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Set browser dimensions.
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    [JSInvokable]
    public void SetBrowserDimensions(int width, int height)
    {
        // Only a crossing of the 641px breakpoint changes state, so resizing within one side keeps
        // a menu the user toggled by hand.
        var isSidebarProposedVisible = width >= 641;
        if (isSidebarProposedVisible != _isSidebarVisibleByDefault)
        {
            _showMenu = isSidebarProposedVisible;
            _isSidebarVisibleByDefault = isSidebarProposedVisible;

            // On a wide screen the sidebar becomes grid, on a narrow one it is hidden; the cover
            // is hidden when narrow until the menu is opened.
            _sideBarStyle = _isSidebarVisibleByDefault && _showMenu ? DISPLAY_GRID_STYLE : DISPLAY_NONE_STYLE;
            _sideBarCoverStyle = _isSidebarVisibleByDefault ? string.Empty : DISPLAY_NONE_STYLE;
            _showHideIconClasses = _isSidebarVisibleByDefault && _showMenu ? ICON_TO_HIDE_CLASSES : ICON_TO_SHOW_CLASSES;

            // Invoked from JS outside the normal event pipeline, so the render must be requested
            // explicitly.
            this.StateHasChanged();
        }
    }

    /// <summary>
    /// Show or hide menu event.
    /// </summary>
    private void OnShowHideMenu()
    {
        _showMenu = !_showMenu;

        if (_showMenu)
        {
            _showHideIconClasses = ICON_TO_HIDE_CLASSES;
            _sideBarStyle = DISPLAY_GRID_STYLE;
            // On narrow screens the cover is shown over the content so a tap outside the menu
            // closes it; on wide screens no cover is shown.
            _sideBarCoverStyle = _isSidebarVisibleByDefault ? string.Empty : DISPLAY_BLOCK_STYLE;

            return;
        }

        _showHideIconClasses = ICON_TO_SHOW_CLASSES;
        _sideBarStyle = DISPLAY_NONE_STYLE;
        _sideBarCoverStyle = string.Empty;
    }

    /// <summary>
    /// On APIs click.
    /// </summary>
    private void OnApiClick()
    {
        var parameters = new Dictionary<string, object>();
        NavEvent.OnNavEvent(typeof(DocSwagger), parameters);
    }

    /// <summary>
    /// Resource disposal.
    /// </summary>
    /// <returns>A value task.</returns>
    async ValueTask IAsyncDisposable.DisposeAsync()
    {
        try
        {
            // The circuit or JS runtime may already be gone at disposal, so a failed unsubscribe
            // is ignored and the reference is still released.
            await JS.InvokeVoidAsync("ResizeService.unsubscribe", _objRef);
        }
        catch (Exception)
        {
        }

        _objRef?.Dispose();
    }
}
