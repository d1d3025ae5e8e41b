/*
 * Hosts a JavaScript 3D model viewer in a container div. After the first render, it initializes
 * the viewer through JS interop, gets the model bytes from the PreloadedContent parameter or an
 * API download, and streams them to the viewer. Loading and error flags decide which overlay
 * BuildRenderTree draws. The Retry button clears the error state and runs the same
 * initialize-and-load path again. Every JS call passes the container id, which binds it to this
 * instance's element, and DisposeAsync releases the viewer only if initialization succeeded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Client.UI.Pages;

namespace LanriNor.Mobile.Client.UI.Components;

public class Online3DViewerComponent : WtComponentBase, IAsyncDisposable
{
    const string ErrorIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>";
    const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";

    /// <summary>
    /// A new id for each instance keeps several viewers on one page apart; the "N" format gives 32
    /// hex digits with no hyphens.
    /// </summary>
    readonly string _containerId = $"o3dv_{Guid.NewGuid():N}";
    bool _isInitialized;
    bool _isLoading;
    bool _hasError;
    string _errorMessage = string.Empty;
    /// <summary>
    /// Byte count of the model being handed to the viewer, shown in KB in the loading overlay;
    /// RetryAsync resets it to 0.
    /// </summary>
    long _loadingBytes;
    /// <summary>
    /// Set once by DisposeAsync; it stops a later re-render in InitializeAndLoadAsync and makes a
    /// second dispose a no-op.
    /// </summary>
    bool _disposed;

    [Parameter] public string ModelType { get; set; } = "Parts";
    [Parameter] public string FileExtension { get; set; } = ".stl";
    [Parameter] public int EntryId { get; set; }
    [Parameter] public byte[]? PreloadedContent { get; set; }

    [Inject] private IApiHttpService ApiHttpService { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", _containerId);
        builder.AddAttribute(2, "class", "o3dv-container");

        // Overlays are children of the container element, so they share the element the viewer is
        // bound to.
        if (_isLoading)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "viewer-3d-overlay");

            builder.OpenComponent<MudProgressCircular>(5);
            builder.AddComponentParameter(6, "Indeterminate", true);
            builder.AddComponentParameter(7, "Size", Size.Large);
            builder.AddComponentParameter(8, "Color", Color.Primary);
            builder.CloseComponent();

            builder.OpenComponent<MudText>(9);
            builder.AddComponentParameter(10, "Typo", Typo.body2);
            builder.AddComponentParameter(11, "Class", "mt-2");
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(content =>
            {
                // Integer division then N0 formatting: 2,621,440 bytes gives 2560, shown as "2,560
                // KB" with the current culture's separator.
                if (_loadingBytes > 0)
                    content.AddContent(0, $"Loading 3D-Model ({_loadingBytes / 1024:N0} KB)...");
                else
                    content.AddContent(1, "Loading 3D-Model...");
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        if (_hasError)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "viewer-3d-overlay");

            builder.OpenComponent<MudIcon>(15);
            builder.AddComponentParameter(16, "Icon", ErrorIcon);
            builder.AddComponentParameter(17, "Color", Color.Error);
            builder.AddComponentParameter(18, "Size", Size.Large);
            builder.CloseComponent();

            builder.OpenComponent<MudText>(19);
            builder.AddComponentParameter(20, "Typo", Typo.body2);
            builder.AddComponentParameter(21, "Color", Color.Error);
            builder.AddComponentParameter(22, "Class", "mt-2");
            builder.AddComponentParameter(23, "ChildContent", (RenderFragment)(content => content.AddContent(0, _errorMessage)));
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(24);
            builder.AddComponentParameter(25, "Variant", Variant.Outlined);
            builder.AddComponentParameter(26, "Color", Color.Primary);
            builder.AddComponentParameter(27, "Class", "mt-2");
            // Wrapping RetryAsync in an EventCallback on this component makes Blazor re-render it
            // once the click handler completes.
            builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RetryAsync));
            builder.AddComponentParameter(29, "StartIcon", RefreshIcon);
            builder.AddComponentParameter(30, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Retry")));
            builder.CloseComponent();

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Waits for the first render so the container element with _containerId exists before the
    /// viewer is created on it.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
            await InitializeAndLoadAsync();
    }

    async Task InitializeAndLoadAsync()
    {
        // Cancellation ends quietly without an error overlay, and any other exception becomes the
        // error text. The finally block always clears the loading flag, and it re-renders unless
        // the component has been disposed.
        try
        {
            _isLoading = true;
            StateHasChanged();

            // A false result means the viewer refused the container. The error is shown and
            // loading stops, and the return still runs the finally block.
            var initialized = await JS.InvokeAsync<bool>("Wtm3D.createAndInit", _containerId);
            if (!initialized)
            {
                _hasError = true;
                _errorMessage = "The 3D viewer could not be initialized.";
                _isLoading = false;
                StateHasChanged();
                return;
            }

            _isInitialized = true;
            // A failed download sets the error fields and returns without throwing, so the finally
            // block's re-render shows that error.
            await LoadContentAsync();
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _hasError = true;
            _errorMessage = "3D-Viewer error: " + ex.Message;
        }
        finally
        {
            _isLoading = false;
            if (!_disposed)
                StateHasChanged();
        }
    }

    async Task LoadContentAsync()
    {
        // Guard: content is only pushed into a viewer that createAndInit accepted.
        if (!_isInitialized)
            return;

        // The extensions .step and .stp choose the Step endpoint; any other extension is requested
        // as STL.
        var isStep = FileExtension.EndsWith(".step", StringComparison.OrdinalIgnoreCase)
                  || FileExtension.EndsWith(".stp",  StringComparison.OrdinalIgnoreCase);
        // The extension is passed to the viewer in lower case, e.g. ".STP" becomes "model.stp".
        var fileName = $"model{FileExtension.ToLowerInvariant()}";

        byte[] contentBytes;

        // A non-empty preloaded array skips the download; a null or empty array falls through to
        // the API.
        if (PreloadedContent is { Length: > 0 })
        {
            contentBytes = PreloadedContent;
        }
        else
        {
            var extension = isStep ? "Step" : "STL";

            // ModelType "Parts", EntryId 42 and ".stl" give "/api/wt/v1/Parts/42/STL?v=" plus the
            // current ticks, so each request URL is distinct.
            var url       = $"/{$"api/wt/v1/{ModelType}"}/{EntryId}/{extension}?v={DateTime.Now.Ticks}";
            var downloadResult = await ApiHttpService.DownloadContentAsync(new Uri(url, UriKind.Relative), CancellationToken);

            if (downloadResult.IsError)
            {
                _hasError     = true;
                // Only the first error's description is shown.
                _errorMessage = "3D file could not be loaded: " + downloadResult.Errors[0].Description;
                return;
            }

            contentBytes = downloadResult.Value;
        }

        // The size is set and rendered before streaming so the overlay shows it while the viewer
        // reads.
        _loadingBytes = contentBytes.Length;
        StateHasChanged();

        await StreamToViewerAsync(contentBytes, fileName);
    }

    /// <summary>
    /// Passes the bytes to the viewer as a stream.
    /// </summary>
    async Task StreamToViewerAsync(byte[] contentBytes, string fileName)
    {
        // The stream and its reference are disposed when the method returns, which is after JS has
        // finished loadFromStream.
        await using var ms        = new MemoryStream(contentBytes);
        using var streamRef       = new DotNetStreamReference(ms);

        var result = await JS.InvokeAsync<ModelLoadResult>(
            "Wtm3D.loadFromStream",
            CancellationToken,
            _containerId, fileName, streamRef);

        // The byte count and load time come from the JS result, not from contentBytes.
        Console.WriteLine($"[3DViewer] {fileName}: {result.Bytes / 1024} KB loaded in {result.LoadTimeMs} ms");
    }

    /// <summary>
    /// _isInitialized is left as it was, so createAndInit runs again on the same container id.
    /// </summary>
    async Task RetryAsync()
    {
        _hasError     = false;
        _errorMessage = string.Empty;
        _loadingBytes = 0;
        StateHasChanged();
        await InitializeAndLoadAsync();
    }

    public async ValueTask DisposeAsync()
    {
        if (_disposed)
            return;
        _disposed = true;

        if (_isInitialized)
        {
            // Any failure while releasing the viewer is ignored because the component is going
            // away.
            try { await JS.InvokeVoidAsync("Wtm3D.dispose", _containerId); }
            catch { }
        }
    }

    /// <summary>
    /// Holds the object returned by loadFromStream, deserialized by property name.
    /// </summary>
    private sealed record ModelLoadResult(double LoadTimeMs, int Bytes);
}
