/*
 * Gives derived Blazor components injected JS, snackbar and localizer services, a cancellation
 * token for their async work, wrappers that turn exceptions into ErrorOr errors, and snackbar
 * messages. The token source is created on first read and is cancelled and released when the
 * component is disposed.
 */
using ErrorOr;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;


using MudBlazor;

using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Client.Starter.Components;

public class WtComponentBase : ComponentBase, IDisposable
{
    [Inject]
    protected IJSRuntime JS { get; set; }

    [Inject]
    protected ISnackbar Snackbar { get; init; }

    [Inject]
    protected IStringLocalizer<Translations> Localize { get; set; }

    private CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// Renders no markup itself, so derived components supply their own render tree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }

    protected CancellationToken CancellationToken 
    {
        get
        {
            // Created only on first read, so a component that never asks for a token allocates no
            // source.
            _cancellationTokenSource ??= new CancellationTokenSource();
            return _cancellationTokenSource.Token;
        }
    }

    protected static async Task<ErrorOr<TResult>> ErrorHandlerContextAsync<TResult>(Func<Task<TResult>> func)
    {
        try
        {
            return await func.Invoke();
        }
        catch (Exception ex)
        {
            // Any exception, cancellation included, becomes an unexpected error whose description
            // is the exception message.
            return Error.Unexpected("General.Unexpected", ex.Message);
        }
    }

    protected static ErrorOr<ErrorOr<TResult>> ErrorHandlerContext<TResult>(Func<TResult> func)
    {
        try
        {
            var results = func.Invoke();
            // On success the value is wrapped once here and again by the implicit conversion to
            // the outer ErrorOr.
            return results.ToErrorOr();
        }
        catch (Exception ex)
        {
            return Error.Unexpected("General.Unexpected", ex.Message);
        }
    }

    protected void LogInfo(string message)
    {
        Snackbar.Add(message, Severity.Info, options => options.VisibleStateDuration = SysConsts.NotificatonInfoVisibleTimeInMs);
    }

    protected void LogError(string message)
    {
        Snackbar.Add(message, Severity.Error, options => options.VisibleStateDuration = SysConsts.NotificatonErrorVisibleTimeInMs);
    }

    #region IDisposable
    private bool _disposedValue;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Repeat calls do nothing, so the source is cancelled and disposed at most once.
        if (!_disposedValue)
        {
            if (disposing)
            {
                // Cancelling before disposing lets work holding the token observe the
                // cancellation.
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
            }
            _disposedValue = true;
        }
    }
    #endregion
}
