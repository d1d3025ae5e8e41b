/*
 * Serves as a shared base for pages, giving them injected services, snackbar notifications,
 * restore and logout handling for the selected site, and wrappers that turn exceptions into
 * ErrorOr results. The site is kept in AppContext.CurrentSite and mirrored in local storage under
 * one key. The site helpers read that key only while the context holds no site. Logout clears both
 * copies. A cancellation source is created lazily and is cancelled and released on disposal.
 */
using ErrorOr;

using Forge.Wasm.BrowserStorages.Services.Abstraction;
using Forge.Wasm.BrowserStorages.Services.LocalStorage;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

using MudBlazor;

using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Infrastructure.Authentication;
using LanriNor.Mobile.Client.UI.Features.States;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages
{
    public class WtComponentBase: ComponentBase, IDisposable
    {
        private CancellationTokenSource? _cancellationTokenSource;

        /// <summary>
        /// The source is created on first read only, so pages that never ask for a token allocate
        /// nothing and Dispose has nothing to cancel.
        /// </summary>
        protected CancellationToken CancellationToken => _cancellationTokenSource?.Token ?? (_cancellationTokenSource = new CancellationTokenSource()).Token;

        [Inject]
        protected IJSRuntime JS { get; set; }

        [Inject]
        protected NavigationManager NavigationManager { get; set; }

        [Inject]
        protected IAuthenticationService AuthService { get; set; }

        [Inject]
        protected ILocalStorageServiceAsync LocalStorageService { get; set; }

        [Inject]
        protected IApplicationContext AppContext { get; set; }
        
        [Inject]
        protected GeneralLoadingState LoadingState { get; set; }

        [Inject]
        protected IStringLocalizer<Translations> Localize { get; set; }

        [Inject]
        protected IApplicationSecurity ApplicationSecurity { get; set; }

        [Inject]
        private ISnackbar Snackbar { get; init; }

        #region Protected Methods

        /// <summary>
        /// The three log helpers differ only in severity and in the display time taken from
        /// SysConsts.
        /// </summary>
        protected void LogInfo(string message)
        {
            Snackbar.Add(message, Severity.Info, options =>
            {
                options.VisibleStateDuration = SysConsts.NotificatonInfoVisibleTimeInMs;
            });
        }
        
        protected void LogWarning(string message)
        {
            Snackbar.Add(message, Severity.Warning, options =>
            {
                options.VisibleStateDuration = SysConsts.NotificatonWarnVisibleTimeInMs;
            });
        }
        
        protected void LogError(string message)
        {
            Snackbar.Add(message, Severity.Error, options =>
            {
                options.VisibleStateDuration = SysConsts.NotificatonErrorVisibleTimeInMs;
            });
        }

        /// <summary>
        /// The server-side logout is called only in WebAssembly. In every mode the stored site and
        /// both context values are cleared before navigating to the base path without a full
        /// reload.
        /// </summary>
        protected virtual async Task OnLogoutHandlerAsync()
        {
            if (AppContext.IsWasm)
            {
                await AuthService.LogoutUserAsync();
            }
            
            await LocalStorageService.RemoveAsync(SysConsts.LocalStorageKeySelectedSite);

            AppContext.CurrentSite = null;
            AppContext.CurrentUser = null;

            NavigationManager.NavigateTo("", forceLoad: false);
        }

        /// <summary>
        /// A site already in the context counts as success without touching storage. Otherwise the
        /// stored site is copied into the context, and a Forbidden error with a localized message
        /// is returned when storage also has none.
        /// </summary>
        protected virtual async Task<ErrorOr<Success>> CheckIfCurrentSiteExistsAsync()
        {
            if (AppContext.CurrentSite is null)
            {
                var lsSite = await LocalStorageService.GetAsync<Site>(SysConsts.LocalStorageKeySelectedSite);
                AppContext.CurrentSite = lsSite;

                if (AppContext.CurrentSite is not null)
                {
                    return Result.Success;
                }

                return Error.Forbidden("General.Forbidden", Localize[Translations.Messages_CurrentSiteNotFound]);
            }
            return Result.Success;
        }

        /// <summary>
        /// This differs from the check above by logging out when neither the context nor storage
        /// has a site, then returning false so the caller can stop.
        /// </summary>
        protected virtual async Task<bool> LoadCurrentSiteFromLocalStorageAsync()
        {
            if (AppContext.CurrentSite is null)
            {
                var lsSite = await LocalStorageService.GetAsync<Site>(SysConsts.LocalStorageKeySelectedSite);
                AppContext.CurrentSite = lsSite;

                if (AppContext.CurrentSite is null)
                {
                    await OnLogoutHandlerAsync();
                    return false;
                }
            }
            return true;
        }

        #endregion


        #region Protected Static Methods

        /// <summary>
        /// Only hash codes are compared, with null mapped to 0. For example, with previous 0 and a
        /// state hashing to 42, the method returns true and stores 42, so a second call with the
        /// same state returns false.
        /// </summary>
        protected static bool HasParameterChanged(ref int previousHashCode, object? newState)
        {
            var newHashCode = newState?.GetHashCode() ?? 0;

            var hasChanged = previousHashCode != newHashCode;

            if (hasChanged)
            {
                previousHashCode = newHashCode;
            }

            return hasChanged;
        }

        /// <summary>
        /// Any exception thrown by the delegate or its task becomes an Unexpected error whose
        /// description is the exception message.
        /// </summary>
        protected static async Task<ErrorOr<TResult>> ErrorHandlerContextAsync<TResult>(Func<Task<TResult>> func)
        {
            try
            {
                return await func.Invoke();
            }
            catch (Exception ex)
            {
                return Error.Unexpected(code: "General.Unexpected", description: ex.Message);
            }
        }

        /// <summary>
        /// A successful value is wrapped by ToErrorOr inside the outer ErrorOr, while a thrown
        /// exception fills the outer level with an Unexpected error.
        /// </summary>
        protected static ErrorOr<ErrorOr<TResult>> ErrorHandlerContext<TResult>(Func<TResult> func)
        {
            try
            {
                return func.Invoke().ToErrorOr();
            }
            catch (Exception ex)
            {
                return Error.Unexpected(code: "General.Unexpected", description: ex.Message);
            }
        }

        #endregion  
        
        #region IDIsposable implementation
        
        private bool _disposedValue;

        /// <summary>
        /// Derived pages replace this empty render method with their own markup.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes repeated Dispose calls harmless, and the source is set to null after
        /// disposal so it is not cancelled again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _cancellationTokenSource?.Cancel();
                    _cancellationTokenSource?.Dispose();
                    _cancellationTokenSource = null;
                }

                _disposedValue = true;
            }
        }
        
        #endregion
    }
}
