using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Client.Components.Modals;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Utils;

namespace LanriNor.Mobile.Client.Starter.Shared;

/// <summary>
/// Provides error handling for child components by displaying an error message and offering recovery options within
/// the application UI.
/// </summary>
/// <remarks>AppErrorBoundary wraps its child content and uses the ErrorBoundary component to catch unhandled
/// exceptions, log relevant details, and display a user-friendly error modal. In development environments, additional
/// exception details are shown to aid debugging. This component is typically used at the root of the application to
/// ensure consistent error feedback and recovery behavior across the UI.</remarks>
public class AppErrorBoundary: ComponentBase {
    /// <summary>
    /// Captured from the render tree in BuildRenderTree; it is null until the first render
    /// completes.
    /// </summary>
    private ErrorBoundary? _errorBoundary;
    /// <summary>
    /// Never assigned, so it stays false and the development-only branch in BuildRenderTree is not
    /// taken.
    /// </summary>
    private readonly bool _isDevelopment;
    
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    
    [Inject]
    private NavigationManager NavigationMgr { get; set; } = null!;
    
    [Inject]
    private IStringLocalizer<Translations> Localize { get; set; } = null!;
    
    [Inject]
    private ILogger<AppErrorBoundary> Logger { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<ErrorBoundary>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(2, this.ChildContent)));
        // The ErrorContent fragment is invoked on each render while in the error state, so
        // BuildErrorMessage, and with it the logging, can run more than once per exception.
        builder.AddAttribute(3, "ErrorContent", (RenderFragment<Exception>)(ex => errorBuilder => {
            errorBuilder.OpenComponent<GeneralErrorModal>(4);
            errorBuilder.AddComponentParameter(5, "Title", this.Localize[Translations.Messages_ErrorBoundary_Title].Value);
            errorBuilder.AddComponentParameter(6, "Message", this.BuildErrorMessage(ex));
            errorBuilder.AddComponentParameter(7, "OnClose", EventCallback.Factory.Create(this, this.OnErrorClosed));
            errorBuilder.CloseComponent();
        }));
        // The reference is needed so OnErrorClosed can call Recover; without it the boundary would
        // stay in its error state.
        builder.AddComponentReferenceCapture(8, value => this._errorBoundary = (ErrorBoundary)value);
        builder.CloseComponent();
    }
    
    /// <summary>
    /// Builds a user-friendly error message based on the specified exception. In development, includes detailed error
    /// information and logs the exception.
    /// </summary>
    /// <param name="ex">The exception that occurred and should be represented in the error message. Cannot be null.</param>
    /// <returns>A string containing the error message to display to the user. The message includes detailed exception
    /// information if the environment is set to development; otherwise, it returns a generic error message.</returns>
    private string BuildErrorMessage(Exception ex) {
        string errorMessage = Localize[Translations.Messages_ErrorBoundary_Message];

        // In development, the localized text is replaced by the raw exception message and stack
        // trace.
        if (this._isDevelopment) {
            errorMessage = $"{ex.Message} - {ex.StackTrace}";
        }

        if (this.Logger.IsEnabled(LogLevel.Error)) {
            this.Logger.LogError(ex, "An unhandled exception was caught by the error boundary. Reason: {Message}", ex.Message);
        }

        return errorMessage;
    }

    /// <summary>
    /// Handles actions to perform when an error is closed, including resetting the error state and redirecting to the
    /// application's home page.
    /// </summary>
    /// <remarks>This method should be used when handling the closure of a modal or dialog. The method ensures
    /// that the user is redirected to the home page after closing the error notification.</remarks>
    private void OnErrorClosed() {
        // Recover clears the error state before navigation, so the home page renders its content
        // instead of the error modal again.
        this._errorBoundary?.Recover();
        // forceLoad is false, so this is a client-side navigation that keeps the current app state
        // rather than reloading the page.
        this.NavigationMgr.NavigateTo("/", forceLoad: false);
    }
}
