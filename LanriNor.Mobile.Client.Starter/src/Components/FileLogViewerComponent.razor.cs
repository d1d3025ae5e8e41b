/*
 * Shows a log file's text in a Blazor component and keeps it current while the file changes on
 * disk. Each time the resolved path changes, parameter setting drops the old watcher, clears
 * state, reads the whole file and then starts a FileSystemWatcher. Watcher events then trigger an
 * incremental read of appended bytes, a full reread, or a clear. A one-permit semaphore lets only
 * one read at a time touch the text buffer and byte offset, and the buffer also has its own lock
 * so rendering can copy it. When following is on, each read sets a flag so the next render scrolls
 * to the bottom through JavaScript.
 */
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.Starter.Components;

public class FileLogViewerComponent : WtComponentBase, IAsyncDisposable
{
    [Parameter, EditorRequired]
    public required string LogFileName { get; set; }

    /// <summary>
    /// Holds the accumulated log text, locked on itself because watcher callbacks write to it off
    /// the render thread while rendering reads it.
    /// </summary>
    private readonly StringBuilder _text = new();
    /// <summary>
    /// Single permit, so full and incremental reads never interleave and _text and _lastPosition
    /// stay consistent with each other.
    /// </summary>
    private readonly SemaphoreSlim _readLock = new(initialCount: 1, maxCount: 1);

    private FileSystemWatcher? _watcher;
    /// <summary>
    /// Byte offset up to which the file has been read; incremental reads seek here, and
    /// ClearUiState resets it to 0.
    /// </summary>
    private long _lastPosition;
    private string _fullPath = "";
    private string _dir = "";
    private string _file = "";

    private bool _follow = true;
    /// <summary>
    /// Set after a read and consumed in OnAfterRenderAsync, so scrolling happens only once the new
    /// text is in the DOM.
    /// </summary>
    private bool _shouldScrollToBottom;

    private ElementReference _scrollHost;
    private string? _lastConfiguredPath;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
#nullable disable
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flv-root");

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "flv-toolbar");

        __builder.OpenElement(4, "label");
        __builder.AddAttribute(5, "class", "flv-follow");

        __builder.OpenElement(6, "input");
        __builder.AddAttribute(7, "type", "checkbox");
        __builder.AddAttribute(8, "checked", BindConverter.FormatValue(_follow));
        __builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, value => _follow = value, _follow));
        __builder.SetUpdatesAttributeName("checked");
        __builder.CloseElement();

        __builder.AddMarkupContent(10, "\n            ");

        __builder.OpenElement(11, "span");
        __builder.AddContent(12, Localize[Translations.Starter_FileLogViewer_FollowLogChanges_Text].ToString());
        __builder.CloseElement();

        __builder.CloseElement();

        __builder.AddMarkupContent(13, "\n\n        ");

        __builder.OpenElement(14, "span");
        __builder.AddAttribute(15, "class", "flv-file");
        __builder.AddContent(16, _fullPath);
        __builder.CloseElement();

        __builder.CloseElement();

        __builder.AddMarkupContent(17, "\n\n    ");

        __builder.OpenElement(18, "div");
        __builder.AddAttribute(19, "class", "flv-scroll");
        __builder.AddElementReferenceCapture(20, reference => _scrollHost = reference);

        __builder.OpenElement(21, "pre");
        __builder.AddAttribute(22, "class", "flv-pre");
        __builder.AddContent(23, SnapshotText());
        __builder.CloseElement();

        __builder.CloseElement();

        __builder.CloseElement();
#nullable restore
    }

    protected override async Task OnParametersSetAsync()
    {
        var resolved = ResolvePath(LogFileName);
        // Skips reconfiguration when the path is unchanged, ignoring case, so "app.log" then
        // "APP.LOG" keeps the existing watcher and text.
        if (string.Equals(_lastConfiguredPath, resolved, StringComparison.OrdinalIgnoreCase))
            return;

        _lastConfiguredPath = resolved;

        // The old watcher is removed before the path fields change, so its events cannot trigger
        // reads of the new path mid-switch.
        await TeardownWatcherAsync();

        _fullPath = resolved;
        // Falls back to the base directory when GetDirectoryName returns null, as for a root path.
        _dir = Path.GetDirectoryName(_fullPath) ?? AppContext.BaseDirectory;
        _file = Path.GetFileName(_fullPath);

        ClearUiState();
        await ReadWholeFileIfExistsAsync();

        // Started only after the initial read; if the directory does not exist, no watcher is
        // created for this path.
        SetupWatcher();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_shouldScrollToBottom)
        {
            // Cleared before the JS call so a render during the await does not scroll a second
            // time.
            _shouldScrollToBottom = false;
            await JS.InvokeVoidAsync("fileLogViewer.scrollToBottom", _scrollHost);
        }
    }

    private static string ResolvePath(string path)
    {
        // A relative name such as "logs/app.log" is taken relative to AppContext.BaseDirectory,
        // and a rooted path is used unchanged.
        return Path.IsPathRooted(path)
            ? path
            : Path.Combine(AppContext.BaseDirectory, path);
    }

    private void SetupWatcher()
    {
        if (!Directory.Exists(_dir))
            return;

        // The filter is the bare file name, so only events for that one file in that directory are
        // raised.
        _watcher = new FileSystemWatcher(path: _dir, filter: _file)
        {
            IncludeSubdirectories = false,
            NotifyFilter =
                NotifyFilters.FileName |
                NotifyFilters.Size |
                NotifyFilters.LastWrite |
                NotifyFilters.CreationTime
        };

        _watcher.Changed += OnChanged;
        _watcher.Created += OnCreated;
        _watcher.Deleted += OnDeleted;
        _watcher.Renamed += OnRenamed;

        _watcher.EnableRaisingEvents = true;
    }

    /// <summary>
    /// Handlers discard the returned task so the watcher's callback thread does not wait for the
    /// read.
    /// </summary>
    private void OnChanged(object sender, FileSystemEventArgs e) => _ = QueueReadIncrementAsync();
    private void OnCreated(object sender, FileSystemEventArgs e) => _ = QueueReadWholeAsync();
    private void OnDeleted(object sender, FileSystemEventArgs e) => _ = QueueDeletedAsync();

    private void OnRenamed(object sender, RenamedEventArgs e)
    {
        // After a rename, checking whether the watched path still exists decides the action:
        // renamed away means clear, and renamed onto means a full reread.
        _ = Task.Run(async () =>
        {
            if (!File.Exists(_fullPath))
                await QueueDeletedAsync();
            else
                await QueueReadWholeAsync();
        });
    }

    private async Task QueueDeletedAsync()
    {
        await _readLock.WaitAsync();
        try
        {
            ClearUiState();
        }
        finally
        {
            _readLock.Release();
        }

        // InvokeAsync moves StateHasChanged onto the renderer's context, because this runs on a
        // watcher or thread-pool thread.
        await InvokeAsync(StateHasChanged);
    }

    private async Task QueueReadWholeAsync()
    {
        await _readLock.WaitAsync();
        try
        {
            ClearUiState();
            await ReadWholeFileIfExistsAsync_NoLock();
        }
        finally
        {
            _readLock.Release();
        }

        await InvokeAsync(StateHasChanged);

        // A second render is requested after setting the scroll flag, so OnAfterRenderAsync sees
        // it.
        if (_follow)
        {
            _shouldScrollToBottom = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    private async Task QueueReadIncrementAsync()
    {
        await _readLock.WaitAsync();
        try
        {
            await ReadIncrementIfGrownAsync_NoLock();
        }
        finally
        {
            _readLock.Release();
        }

        await InvokeAsync(StateHasChanged);

        if (_follow)
        {
            _shouldScrollToBottom = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    private void ClearUiState()
    {
        // _lastPosition is reset outside the text lock; callers hold the semaphore, or are in
        // parameter setup before the watcher exists.
        lock (_text) _text.Clear();
        _lastPosition = 0;
    }

    private string SnapshotText()
    {
        lock (_text) return _text.ToString();
    }

    private async Task ReadWholeFileIfExistsAsync()
    {
        await _readLock.WaitAsync();
        try
        {
            await ReadWholeFileIfExistsAsync_NoLock();
        }
        finally
        {
            _readLock.Release();
        }

        await InvokeAsync(StateHasChanged);

        if (_follow)
        {
            _shouldScrollToBottom = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    private async Task ReadWholeFileIfExistsAsync_NoLock()
    {
        if (!File.Exists(_fullPath))
            return;

        // Up to five attempts. Attempts 0 to 3 catch IOException or UnauthorizedAccessException
        // and wait 50 ms. On attempt 4 the filters are false, so the exception propagates.
        var attempt = 0;
        while (attempt < 5)
        {
            try
            {
                // Sharing ReadWrite and Delete lets the writing process keep appending, and the
                // file be deleted or rotated, while it is open here.
                await using var fs = new FileStream(
                    _fullPath,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.ReadWrite | FileShare.Delete);

                using var sr = new StreamReader(fs, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);

                var chunk = await sr.ReadToEndAsync(CancellationToken);
                lock (_text) _text.Append(chunk);

                // After ReadToEndAsync the stream has been read to its end, so Position is the
                // file length at that moment.
                _lastPosition = fs.Position;
                break;
            }
            catch (IOException) when (attempt < 4) { await Task.Delay(50); }
            catch (UnauthorizedAccessException) when (attempt < 4) { await Task.Delay(50); }

            attempt++;
        }
    }

    private async Task ReadIncrementIfGrownAsync_NoLock()
    {
        if (!File.Exists(_fullPath))
        {
            ClearUiState();
            return;
        }

        var attempt = 0;
        while (attempt < 5)
        {
            try
            {
                await using var fs = new FileStream(
                    _fullPath,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.ReadWrite | FileShare.Delete);

                // A shorter file means it was truncated or replaced. Clearing sets _lastPosition
                // to 0, so the file is reread from the start; for example, 4000 bytes tracked and
                // 100 now present means a clear and then 100 bytes read.
                if (fs.Length < _lastPosition)
                    ClearUiState();

                // Equal length means nothing new, as when only LastWrite changed.
                if (fs.Length == _lastPosition)
                    break;

                fs.Seek(_lastPosition, SeekOrigin.Begin);

                // The encoding is detected from the current stream position, so after a seek past
                // the start the bytes are decoded as UTF-8.
                using var sr = new StreamReader(fs, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
                var chunk = await sr.ReadToEndAsync(CancellationToken);

                if (chunk.Length > 0)
                    lock (_text) _text.Append(chunk);

                _lastPosition = fs.Position;
                break;
            }
            catch (IOException) when (attempt < 4) { await Task.Delay(50); }
            catch (UnauthorizedAccessException) when (attempt < 4) { await Task.Delay(50); }

            attempt++;
        }
    }

    private async Task TeardownWatcherAsync()
    {
        if (_watcher is null)
            return;

        try
        {
            // Raising is turned off before unsubscribing and disposing, so no new callbacks start
            // during teardown.
            _watcher.EnableRaisingEvents = false;

            _watcher.Changed -= OnChanged;
            _watcher.Created -= OnCreated;
            _watcher.Deleted -= OnDeleted;
            _watcher.Renamed -= OnRenamed;

            _watcher.Dispose();
        }
        finally
        {
            _watcher = null;
        }

        // All work is synchronous; the method returns an already-completed task.
        await Task.CompletedTask;
    }

    public async ValueTask DisposeAsync()
    {
        await TeardownWatcherAsync();
        // Disposed after the watcher is torn down, so watcher events can no longer start new reads
        // that wait on it.
        _readLock.Dispose();
    }
}
