/*
 * Wraps child content in the framework ErrorBoundary. When an unhandled exception occurs, it shows
 * a modal with a localized title and message and logs the exception. Closing the modal resets the
 * boundary through the captured reference and navigates to the root page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Client.Components.Modals;
using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.UI.Shared
{
    public class AppErrorBoundary : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Inject]
        private NavigationManager NavigationMgr { get; set; }

        [Inject]
        private IStringLocalizer<Translations> Localize { get; set; }

        [Inject]
        private ILogger<AppErrorBoundary> Logger { get; set; }

        private ErrorBoundary? _errorBoundary;
        private readonly bool _isDevelopment;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ErrorBoundary>(0);
            builder.AddAttribute(1, nameof(ErrorBoundary.ChildContent), (RenderFragment)(content =>
            {
                content.AddContent(2, ChildContent);
            }));
            // The error fragment is rebuilt on every render of the error state, so
            // BuildErrorMessage, and with it the log entry, runs each time.
            builder.AddAttribute(3, nameof(ErrorBoundary.ErrorContent), (RenderFragment<Exception>)(ex => errorContent =>
            {
                errorContent.OpenComponent<GeneralErrorModal>(4);
                errorContent.AddComponentParameter(5, "Title", Localize[Translations.Messages_ErrorBoundary_Title].Value);
                errorContent.AddComponentParameter(6, "Message", BuildErrorMessage(ex));
                errorContent.AddComponentParameter(7, "OnClose", EventCallback.Factory.Create(this, OnErrorClosed));
                errorContent.CloseComponent();
            }));
            // The captured reference is what OnErrorClosed later uses to call Recover.
            builder.AddComponentReferenceCapture(8, reference => _errorBoundary = (ErrorBoundary)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// The localized generic message is replaced by the exception message and stack trace only
        /// when _isDevelopment is true.
        /// </summary>
        private string BuildErrorMessage(Exception ex)
        {
            string errorMessage = Localize[Translations.Messages_ErrorBoundary_Message];

            if (_isDevelopment)
            {
                errorMessage = $"{ex.Message} - {ex.StackTrace}";
            }

            Logger.LogError(ex, "An unhandled exception was caught by the error boundary. Reason: {Message}", ex.Message);

            return errorMessage;
        }

        private void OnErrorClosed()
        {
            // Recover clears the caught error first, so after navigation the child content renders
            // again in place of the modal.
            _errorBoundary?.Recover();
            NavigationMgr.NavigateTo("/", false, false);
        }

    }
}
