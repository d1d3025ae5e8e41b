/*
 * Shows a panel of advanced server functions that, while expanded, polls a background thread for
 * whether the API service process, the IPC service process, the IIS app pool and the IIS site
 * exist, and renders each as a red or green indicator with a localized text. Expanding the panel
 * starts the detector with a cancellation source linked to the component's token, and collapsing
 * or disposing cancels it. The presence flags are written by the detector and read by rendering
 * and by the remove-all action. Destructive actions run only after a browser confirm dialog. The
 * panel can also download the self-signed certificate as a .cer file.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Client.Starter.Infrastructure;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Client.Starter.Utils;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Infrastructure;

namespace LanriNor.Mobile.Client.Starter.Components;

public partial class AdvancedFunctionsComponent : WtComponentBase
{
    /// <summary>
    /// Name of the browser's confirm function passed to JS interop; the call resolves to true only
    /// when the user accepts the dialog.
    /// </summary>
    private const string ConfirmConstant = "confirm";

    private bool _showStarterLog;
    private bool _showApiLog;
    private bool _showIpcLog;
    /// <summary>
    /// Set while a soft stop message is being sent, so the soft stop button is disabled until the
    /// send completes or fails.
    /// </summary>
    private bool _apiServiceSoftStopDisabled;

    /// <summary>
    /// Replaced with a new thread and a new token source on every expand of the panel.
    /// </summary>
    private Thread? _detectorThread;
    private CancellationTokenSource? _detectionCancellationTokenSource;
    /// <summary>
    /// Written on the detector thread by each detection pass and read when rendering, so they
    /// reflect the last completed pass.
    /// </summary>
    private bool _apiServicePresent;
    private bool _ipcServicePresent;
    private bool _appPoolPresent;
    private bool _sitePresent;

    [Parameter]
    public string AppPoolName { get; set; } = string.Empty;

    [Parameter]
    public string SiteName { get; set; } = string.Empty;

    [Parameter]
    public bool ButtonApiServiceDetectionDisabled { get; set; }

    [Parameter, EditorRequired]
    public required SelfHostSettings SelfHostSettings { get; set; }

    [Parameter]
    public ServerStatusTypes ServerStatus { get; set; }

    [Parameter]
    public EventCallback OnApiServiceDetectionClicked { get; set; }

    [Inject]
    private ILogEvents LogEvents { get; set; } = null!;

    [Inject]
    private ILogger<AdvancedFunctionsComponent> Logger { get; set; } = null!;

    [Inject]
    private IPipelineClient PipelineClient { get; set; } = null!;

    [Inject]
    private IOptions<SystemSettings> SystemSettingsOptions { get; set; } = null!;

    private SystemSettings SystemSettings => SystemSettingsOptions.Value;

    private string ConfirmText => Localize[Translations.Starter_Confirm_AreYouSure];

    private CircleGradientColor ApiServiceColor => GetColorByBool(_apiServicePresent);

    private CircleGradientColor IpcServiceColor => GetColorByBool(_ipcServicePresent);

    private CircleGradientColor AppPoolColor => GetColorByBool(_appPoolPresent);

    private CircleGradientColor SiteColor => GetColorByBool(_sitePresent);

    private string ApiServiceStateText =>
        string.Format(Localize[Translations.Starter_AdvancedFunctions_ApiServiceState_Format], GetPresentStateText(_apiServicePresent));

    private string IpcServiceStateText =>
        string.Format(Localize[Translations.Starter_AdvancedFunctions_IpcServiceState_Format], GetPresentStateText(_ipcServicePresent));

    private string AppPoolStateText =>
        string.Format(Localize[Translations.Starter_AdvancedFunctions_AppPoolState_Format], GetPresentStateText(_appPoolPresent));

    private string SiteStateText =>
        string.Format(Localize[Translations.Starter_AdvancedFunctions_SiteState_Format], GetPresentStateText(_sitePresent));

    /// <summary>
    /// Download is allowed only when the server is running, a self-signed certificate is configured
    /// and HTTPS is used; any one false condition disables it.
    /// </summary>
    private bool IsDownloadDisabled =>
        ServerStatus != ServerStatusTypes.Running
        || !SelfHostSettings.CertificateSettings!.UseSelfSignedCertificate
        || !SelfHostSettings.IsHttpsUsed();

    private static CircleGradientColor GetColorByBool(bool value)
    {
        if (!value)
        {
            return CircleGradientColor.Red;
        }

        return CircleGradientColor.Green;
    }

    private string GetPresentStateText(bool present)
    {
        return present ? Localize[Translations.Starter_General_Found] : Localize[Translations.Starter_General_NotFound];
    }

    private void ExpandedEventHandler()
    {
        StartDetectorThread();
    }

    private void CollapsedEventHandler()
    {
        // Cancelling aborts the pending delay in the current pass, which ends the detection loop.
        _detectionCancellationTokenSource?.Cancel();
    }

    private void OnPanelExpandedChanged(bool isExpanded)
    {
        if (isExpanded)
        {
            ExpandedEventHandler();
        }
        else
        {
            CollapsedEventHandler();
        }
    }

    private void StartDetectorThread()
    {
        // Linked to the component's token, so either collapsing the panel or the component's own
        // cancellation stops polling.
        _detectionCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(CancellationToken);
        // A background thread does not keep the process alive on shutdown.
        _detectorThread = new Thread(async () => await RunDetectionLoopAsync())
        {
            IsBackground = true,
            Name = "AdvancedFunctionsDetectorThread"
        };
        _detectorThread.Start();
    }

    private async Task RunDetectionLoopAsync()
    {
        if (Logger.IsEnabled(LogLevel.Information))
        { 
            Logger.LogInformation("Advanced functions detector thread started.");
        }

        // The loop ends either on cancellation or when an iteration reports that it was cancelled
        // mid-pass.
        while (!_detectionCancellationTokenSource!.IsCancellationRequested)
        {
            if (!await TryRunDetectionIterationAsync())
            {
                break;
            }
        }

        if (Logger.IsEnabled(LogLevel.Information))
        { 
            Logger.LogInformation("Advanced functions detector thread stopping.");
        }
    }

    /// <summary>
    /// Returns false only for TaskCanceledException, which ends the loop; any other exception is
    /// logged and returns true, so polling continues.
    /// </summary>
    private async Task<bool> TryRunDetectionIterationAsync()
    {
        try
        {
            await RunDetectionIterationAsync();
            return true;
        }
        catch (TaskCanceledException)
        {
            return false;
        }
        catch (Exception ex)
        {
            if (Logger.IsEnabled(LogLevel.Error))
            { 
                Logger.LogError(ex, "Error in advanced functions detector thread.");
            }

            return true;
        }
    }

    private async Task RunDetectionIterationAsync()
    {
        // A service counts as present when its process lookup returns an object, and an IIS item
        // counts as present when its availability check is not an error.
        _apiServicePresent = ServerUtils.GetApiServiceProcess() is not null;
        _ipcServicePresent = ServerUtils.GetIpcServiceProcess() is not null;
        _appPoolPresent = !IISUtils.CheckAppPoolAvailability(AppPoolName).IsError;
        _sitePresent = !IISUtils.CheckSiteAvailability(SiteName).IsError;

        // The loop runs off the renderer's context, so the re-render is marshalled through
        // InvokeAsync.
        await InvokeAsync(StateHasChanged);
        // The period is converted from seconds to milliseconds, for example 5 seconds gives a 5000
        // ms wait; cancelling the token makes the delay throw TaskCanceledException.
        await Task.Delay(
            SystemSettings.AdvancedFunctionsDetectionPeriodInSeconds * 1000,
            _detectionCancellationTokenSource!.Token);
    }

    private async Task ConfirmApiServiceSoftStopAsync()
    {
        if (await JS.InvokeAsync<bool>(ConfirmConstant, ConfirmText))
        {
            await ApiServiceSoftStopClickedAsync();
        }
    }

    private async Task ConfirmApiServiceForceStopAsync()
    {
        if (await JS.InvokeAsync<bool>(ConfirmConstant, ConfirmText))
        {
            ApiServiceForceStopClicked();
        }
    }

    private async Task ConfirmIpcServiceForceStopAsync()
    {
        if (await JS.InvokeAsync<bool>(ConfirmConstant, ConfirmText))
        {
            IpcServiceForceStopClicked();
        }
    }

    private async Task ConfirmRemoveAppPoolAsync()
    {
        if (await JS.InvokeAsync<bool>(ConfirmConstant, ConfirmText))
        {
            RemoveAppPoolClicked();
        }
    }

    private async Task ConfirmRemoveSiteAsync()
    {
        if (await JS.InvokeAsync<bool>(ConfirmConstant, ConfirmText))
        {
            RemoveSiteClicked();
        }
    }

    private async Task ConfirmRemoveAllAsync()
    {
        if (await JS.InvokeAsync<bool>(ConfirmConstant, ConfirmText))
        {
            RemoveAllClicked();
        }
    }

    private async Task ApiServiceSoftStopClickedAsync()
    {
        // Disabled before the send and re-enabled after it.
        _apiServiceSoftStopDisabled = true;
        LogEvents.Publish("[SYS] Stopping API service, sending stop message to API");

        var sendTimeout = TimeSpan.FromSeconds(SystemSettings.PipelineSendTimeoutInSeconds);
        // Cancels the send after PipelineSendTimeoutInSeconds, for example 10 seconds; linking it
        // with the component's token lets either source cancel the send.
        using var messageSendTimeoutCtx = new CancellationTokenSource(sendTimeout);
        using var messageSendCtx = CancellationTokenSource.CreateLinkedTokenSource(CancellationToken, messageSendTimeoutCtx.Token);
        (await PipelineClient.SendStopAsync(messageSendCtx.Token))
            .Else(errors =>
            {
                // Only the description of the first error is published to the log.
                LogEvents.Publish($"[SYS] Error sending stop message to API: {errors[0].Description}");
                return errors;
            });
        // The send returns cancellation and timeouts as errors instead of throwing, so the button is
        // enabled again whether or not the stop message was sent.
        _apiServiceSoftStopDisabled = false;
    }

    private void ApiServiceForceStopClicked()
    {
        // The process is looked up again at click time instead of relying on the last detection
        // flag.
        SelfHostUtils.Kill(ServerUtils.GetApiServiceProcess(), LogEvents);
    }

    private void IpcServiceForceStopClicked()
    {
        SelfHostUtils.Kill(ServerUtils.GetIpcServiceProcess(), LogEvents);
    }

    private void RemoveAppPoolClicked()
    {
        IISUtils.RemoveAppPool(LogEvents, AppPoolName);
    }

    private void RemoveSiteClicked()
    {
        IISUtils.RemoveWebsite(LogEvents, SiteName);
    }

    /// <summary>
    /// Removes the site before the app pool, and each step runs only if the last detection pass
    /// found that item.
    /// </summary>
    private void RemoveAllClicked()
    {
        var success = true;

        if (_sitePresent)
        {
            var removeSiteResult = IISUtils.RemoveWebsite(LogEvents, SiteName);
            if (removeSiteResult.IsError)
            {
                // A failed site removal leaves success true unless its first error is NotFound; a
                // NotFound error skips the app pool removal.
                success = removeSiteResult.FirstError.Type != ErrorType.NotFound;
            }
        }

        if (_appPoolPresent && success)
        {
            IISUtils.RemoveAppPool(LogEvents, AppPoolName);
        }
    }

    private async Task DownloadCertificateCerAsync()
    {
        // Searches the local machine's personal store, and a null thumbprint is searched as an
        // empty string.
        var cert = CertificateAccess.FindByThumbprint(
            StoreName.My,
            StoreLocation.LocalMachine,
            SelfHostSettings.CertificateSettings!.Thumbprint ?? string.Empty);

        if (cert is null)
        {
            // The message shows the configured thumbprint, and nothing is downloaded.
            LogError(string.Format(Localize[Translations.Starter_AdvancedFunctions_CertificateNotFound_Format], SelfHostSettings.CertificateSettings.Thumbprint));
            return;
        }

        // The certificate is exported to bytes and wrapped in a stream that is read from its
        // start.
        using var stream = new MemoryStream(CertificateFactory.ExportToCerFile(cert));
        stream.Position = 0;
        // With leaveOpen false, the stream reference is responsible for disposing the stream after
        // the transfer.
        using var streamRef = new DotNetStreamReference(stream, leaveOpen: false);

        // The page's downloadFromStream function receives the suggested file name and the stream
        // to save.
        await JS.InvokeVoidAsync(
            "downloadFromStream",
            "LanriNorMobile_SelfSigned.cer",
            streamRef);
    }

    /// <summary>
    /// Cancelling and disposing the detection source when the component is disposed stops the
    /// polling loop.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        if (disposing)
        {
            _detectionCancellationTokenSource?.Cancel();
            _detectionCancellationTokenSource?.Dispose();
        }

    }
}
