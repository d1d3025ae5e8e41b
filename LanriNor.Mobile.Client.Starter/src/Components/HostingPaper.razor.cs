/*
 * Edits the hosting settings of the API service and starts or stops it, either as an IIS site or
 * as two self-hosted processes (the API and the IPC server). StartServerAsync runs Validate,
 * checks the database and saves the settings. It then either starts the IIS site, or launches both
 * processes, waits for the API to report Started over the pipe and polls the system-init status at
 * ServerUrl. The pipe server's state events arrive off the UI thread; an unexpected API stop is
 * marked Stopped there and the IPC process is killed. _stopRequested keeps a requested stop from
 * counting as unexpected.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Client.Starter.Infrastructure;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Client.Starter.Utils;

namespace LanriNor.Mobile.Client.Starter.Components;

/// <summary>
/// The hosting settings of the service; Start saves them and starts the service (self-host or IIS), Stop ends it.
/// </summary>
public partial class HostingPaper
{
    /// <summary>
    /// Loaded once when the component is created; the form and the Folders setters edit this
    /// instance in place, and StartServerAsync saves it.
    /// </summary>
    private readonly Settings _settings = ServerUtils.LoadSettings();
    /// <summary>
    /// Validation messages keyed by field: "site", "account", "server", "catalog", "user", or a
    /// folder's placeholder translation key; cleared at the start of each Validate.
    /// </summary>
    private readonly Dictionary<string, string> _errors = [];
    /// <summary>
    /// Checking counts as busy until DetectApiService sets Running or Stopped.
    /// </summary>
    private ServerStatusTypes _status = ServerStatusTypes.Checking;
    private Process? _apiProcess;
    private Process? _ipcProcess;
    /// <summary>
    /// Set just before a self-host stop so the Stopped or Error state that follows is not reported
    /// as an unexpected stop; cleared again on the next start.
    /// </summary>
    private bool _stopRequested;
    /// <summary>
    /// Bindings editors for each hosting mode; while one is null, Validate counts its bindings as
    /// valid.
    /// </summary>
    private SelfHostBindingsComponent? _selfHostBindings;
    private IISBindingsComponent? _iisBindings;

    [Inject] private ILogEvents LogEvents { get; set; } = null!;
    [Inject] private IPipelineServer PipelineServer { get; set; } = null!;
    [Inject] private IPipelineClient PipelineClient { get; set; } = null!;
    [Inject] private IHttpClientFactory HttpClientFactory { get; set; } = null!;
    [Inject] private IOptions<SystemSettings> SystemSettingsOptions { get; set; } = null!;

    private SystemSettings SystemSettings => SystemSettingsOptions.Value;

    private bool IsBusy => _status is ServerStatusTypes.Starting or ServerStatusTypes.Stopping or ServerStatusTypes.Checking;

    /// <summary>
    /// Only Running is green and only Stopped is red; the busy states show yellow.
    /// </summary>
    private CircleGradientColor StatusColor => _status switch
    {
        ServerStatusTypes.Running => CircleGradientColor.Green,
        ServerStatusTypes.Stopped => CircleGradientColor.Red,
        _ => CircleGradientColor.Yellow
    };

    private string ServerUrl => _settings.UseWindowsIIS
        ? _settings.IISHost.ToUrls().Split(';')[0]
        : _settings.SelfHost.Bindings.FirstOrDefault()?.ToSelfHostUrl() ?? string.Empty;

    /// <summary>
    /// Each tuple pairs a folder's placeholder key, which is also its key in _errors, with the
    /// translation key of its error and with accessors into _settings; the array is rebuilt on
    /// every read.
    /// </summary>
    private (string Placeholder, string Error, Func<string> Get, Action<string> Set)[] Folders =>
    [
        (Translations.Starter_HostingPaper_UserReportsDir_Placeholder, Translations.Starter_HostingPaper_UserReportsDirNotExists_Error, () => _settings.UserReportsDir, v => _settings.UserReportsDir = v),
        (Translations.Starter_HostingPaper_Part3DDir_Placeholder, Translations.Starter_HostingPaper_Part3DDirNotExists_Error, () => _settings.Part3DDir, v => _settings.Part3DDir = v),
        (Translations.Starter_HostingPaper_Tool3DDir_Placeholder, Translations.Starter_HostingPaper_Tool3DDirNotExists_Error, () => _settings.Tool3DDir, v => _settings.Tool3DDir = v),
        (Translations.Starter_HostingPaper_CatalogsDir_Placeholder, Translations.Starter_HostingPaper_FolderDoesNotExist_Text, () => _settings.Catalogs, v => _settings.Catalogs = v),
        (Translations.Starter_HostingPaper_PresettingDir_Placeholder, Translations.Starter_HostingPaper_PresettingDirNotExists_Error, () => _settings.PresettingDir, v => _settings.PresettingDir = v),
        (Translations.Starter_HostingPaper_SpecificLanriNorDir_Placeholder, Translations.Starter_HostingPaper_FolderDoesNotExist_Text, () => _settings.SpecificLanriNorDir, v => _settings.SpecificLanriNorDir = v),
    ];

    private bool HasError(string key) => _errors.ContainsKey(key);

    private string? Err(string key) => _errors.GetValueOrDefault(key);

    protected override void OnInitialized()
    {
        // Subscribes before Listen so a state reported right after the listener starts is not
        // missed; Listen starts its thread only once.
        PipelineServer.OnApiServerStatusChanged += OnApiServerStatusChanged;
        PipelineServer.Listen();
        DetectApiService();
    }

    private void DetectApiService()
    {
        _apiProcess = ServerUtils.GetApiServiceProcess();
        _ipcProcess = ServerUtils.GetIpcServiceProcess();
        // In IIS mode the service counts as running when the configured site exists, since
        // CheckSiteAvailability only looks the site up; in self-host mode it counts as running
        // when an API process is found.
        var running = _settings.UseWindowsIIS ? !IISUtils.CheckSiteAvailability(_settings.IISHost.SiteName).IsError : _apiProcess is not null;
        // The missing-process message is published only in self-host mode.
        if (!running && !_settings.UseWindowsIIS)
        {
            LogEvents.Publish(Localize[Translations.Starter_HostingPaper_ApiProcessNotFound_Message]);
        }
        _status = running ? ServerStatusTypes.Running : ServerStatusTypes.Stopped;
    }

    /// <summary>
    /// Returns true only when the active bindings editor passes and no field error was added; every
    /// check runs, so all errors show at once.
    /// </summary>
    public bool Validate()
    {
        _errors.Clear();
        var valid = _settings.UseWindowsIIS ? _iisBindings?.Validate() ?? true : _selfHostBindings?.Validate() ?? true;

        if (_settings.UseWindowsIIS)
        {
            // Site name must be non-blank and made only of letters, digits and underscores:
            // "Lanri_01" passes, while "my site" and "a-b" fail.
            if (string.IsNullOrWhiteSpace(_settings.IISHost.SiteName))
                _errors["site"] = Localize[Translations.Starter_HostingPaper_SiteNameRequired_Error];
            else if (!_settings.IISHost.SiteName.All(c => char.IsLetterOrDigit(c) || c == '_'))
                _errors["site"] = Localize[Translations.Starter_HostingPaper_AlphanumericOnly_Error];

            // The Windows credential is checked only when an account is given; a failed check and
            // a rejected credential give the same error.
            if (!string.IsNullOrWhiteSpace(_settings.IISHost.Account))
            {
                var credential = ServerUtils.CheckWindowsCredential(_settings.IISHost.Account, _settings.IISHost.Password);
                if (credential.IsError || !credential.Value)
                    _errors["account"] = string.Format(Localize[Translations.Starter_HostingPaper_WindowsCredentialInvalid_Format], _settings.IISHost.Account);
            }
        }

        if (string.IsNullOrWhiteSpace(_settings.Database.Server))
            _errors["server"] = Localize[Translations.Starter_HostingPaper_DbServerRequired_Error];
        if (string.IsNullOrWhiteSpace(_settings.Database.Catalog))
            _errors["catalog"] = Localize[Translations.Starter_HostingPaper_DbSchemaRequired_Error];
        // A database user is required only when integrated security is off.
        if (!_settings.Database.UseIntegratedSecurity && string.IsNullOrWhiteSpace(_settings.Database.Auth.User))
            _errors["user"] = Localize[Translations.Starter_HostingPaper_DbUserRequired_Error];

        foreach (var folder in Folders)
        {
            var path = folder.Get();
            // An empty folder setting is allowed; only a non-empty path that does not exist adds
            // an error.
            if (!string.IsNullOrWhiteSpace(path) && !Directory.Exists(path))
                _errors[folder.Placeholder] = Localize[folder.Error];
        }
        // This folder is only logged, not added to _errors, so it never makes Validate return
        // false.
        if (!string.IsNullOrWhiteSpace(_settings.PresettingToolListDir) && !Directory.Exists(_settings.PresettingToolListDir))
            LogError(Localize[Translations.Starter_HostingPaper_PresettingToolListDirNotExists_Error]);

        return valid && _errors.Count == 0;
    }

    private async Task StartServerAsync()
    {
        if (!Validate())
        {
            return;
        }

        // When the existence check itself errors, the start goes on; it stops only when the check
        // succeeds and reports the catalog missing.
        var database = DbUtils.CheckDatabaseExist(_settings.CreateConnectionString(), _settings.Database.Catalog);
        if (!database.IsError && !database.Value)
        {
            LogError(string.Format(Localize[Translations.Starter_HostingPaper_DatabaseNotFound_Format], _settings.Database.Catalog));
            return;
        }

        _status = ServerStatusTypes.Starting;
        // Settings are saved after validation and before either mode starts, even if the start
        // then fails.
        ServerUtils.SaveSettings(_settings, SystemSettings);

        if (_settings.UseWindowsIIS)
        {
            // IIS mode ends here: the status follows the result, with no pipe wait or health
            // check.
            var started = IISUtils.StartWebsite(LogEvents, _settings.IISHost);
            _status = started.IsError ? ServerStatusTypes.Stopped : ServerStatusTypes.Running;
            if (started.IsError)
                LogError(string.Format(Localize[Translations.Starter_HostingPaper_FailedToStartApi_Format], started.FirstError.Description));
            return;
        }

        try
        {
            // Cleared so that a later exit of the new API process counts as unexpected.
            _stopRequested = false;
            // If either start throws, the catch passes _ipcProcess to Kill, which ignores null.
            _ipcProcess = SelfHostUtils.StartIpcServer(LogEvents);
            _apiProcess = SelfHostUtils.StartApiServer(LogEvents);
        }
        catch (Exception ex)
        {
            LogError(string.Format(Localize[Translations.Starter_HostingPaper_FailedToStartApi_Format], ex.Message));
            SelfHostUtils.Kill(_ipcProcess, LogEvents);
            _status = ServerStatusTypes.Stopped;
            return;
        }

        // Copied to a local so the Exited handler keeps this process even after _apiProcess is
        // cleared.
        var apiProcess = _apiProcess;
        apiProcess.EnableRaisingEvents = true;
        // A non-zero exit code is reported as Error and zero as Stopped; either state reaches
        // OnApiServerStatusChanged.
        apiProcess.Exited += (_, _) => PipelineServer.ReportProcessExit(apiProcess.ExitCode != 0);

        // Polls every 200 ms until the pipe reports Started, the process exits or the deadline
        // passes; a 30 second timeout gives at most about 150 polls.
        var deadline = DateTime.UtcNow.AddSeconds(SystemSettings.ApiServiceStartupTimeoutInSeconds);
        while (PipelineServer.CurrentState != PipelineServerClientState.Started && !apiProcess.HasExited && DateTime.UtcNow < deadline)
        {
            await Task.Delay(200, CancellationToken);
        }

        // An exit during startup is handled here; OnApiServerStatusChanged skips it because
        // _status is still Starting.
        if (apiProcess.HasExited)
        {
            LogError(Localize[Translations.Starter_HostingPaper_ApiUnexpectedStop_Message]);
            SelfHostUtils.Kill(_ipcProcess, LogEvents);
            _status = ServerStatusTypes.Stopped;
            return;
        }

        // Running is set before the Started check, so a pipe timeout leaves the status Running,
        // logs an error and skips the health check.
        _status = ServerStatusTypes.Running;
        if (PipelineServer.CurrentState != PipelineServerClientState.Started)
        {
            LogError(Localize[Translations.Starter_HostingPaper_ApiStartTimeout_Message]);
            return;
        }
        // Makes HealthCheckTotalRetries + 1 attempts, with a delay after each failed one except
        // the last; 3 retries at a 5 second interval give 4 attempts and 15 seconds of waiting.
        for (var i = 0; i <= SystemSettings.HealthCheckTotalRetries; i++)
        {
            var health = await ServerUtils.CheckSystemInitStatusAsync(LogEvents, HttpClientFactory, ServerUrl, SystemSettings.HealthCheckTimeoutInSeconds, CancellationToken);
            if (!health.IsError)
            {
                LogInfo(Localize[Translations.Starter_HostingPaper_ApiServiceStarted_Message]);
                return;
            }
            // The last failed attempt logs its error and leaves the status Running.
            if (i == SystemSettings.HealthCheckTotalRetries)
            {
                LogError(string.Format(Localize[Translations.Starter_HostingPaper_ApiHealthCheckFailed_Format], health.FirstError.Description));
                return;
            }
            await Task.Delay(SystemSettings.HealthCheckRetryIntervalInSeconds * 1000, CancellationToken);
        }
    }

    private async Task StopServerAsync()
    {
        _status = ServerStatusTypes.Stopping;

        if (_settings.UseWindowsIIS)
        {
            // An IIS stop error is logged, and the status still becomes Stopped.
            var stopped = IISUtils.StopWebsite(LogEvents, _settings.IISHost.SiteName);
            if (stopped.IsError)
                LogError(string.Format(Localize[Translations.Starter_HostingPaper_FailedToStopIisAfterTimeout_Format], stopped.FirstError.Description));
            _status = ServerStatusTypes.Stopped;
            return;
        }

        // Set before the stop message is sent, so the Stopped state it causes is not taken for an
        // unexpected stop.
        _stopRequested = true;
        // The send is cancelled after PipelineSendTimeoutInSeconds or when the component's token
        // is cancelled; a failed send is logged and the stop goes on.
        using (var sendTimeout = CancellationTokenSource.CreateLinkedTokenSource(CancellationToken))
        {
            sendTimeout.CancelAfter(TimeSpan.FromSeconds(SystemSettings.PipelineSendTimeoutInSeconds));
            var sent = await PipelineClient.SendStopAsync(sendTimeout.Token);
            if (sent.IsError)
                LogError(string.Format(Localize[Translations.Starter_HostingPaper_FailedToStopApi_Format], sent.FirstError.Description));
        }

        // Looks the API process up when none is held; if it does not exit within
        // ApiServiceStopTimeoutInSeconds, it is killed with its process tree.
        var apiProcess = _apiProcess ?? ServerUtils.GetApiServiceProcess();
        if (apiProcess is not null && !await WaitForExitAsync(apiProcess, SystemSettings.ApiServiceStopTimeoutInSeconds))
        {
            LogError(string.Format(Localize[Translations.Starter_HostingPaper_FailedToStopApiAfterTimeout_Format], SystemSettings.ApiServiceStopTimeoutInSeconds));
            SelfHostUtils.Kill(apiProcess, LogEvents);
        }

        // The IPC process is always killed and then awaited; if it fails to exit, only its process
        // id is logged.
        var ipcProcess = _ipcProcess ?? ServerUtils.GetIpcServiceProcess();
        SelfHostUtils.Kill(ipcProcess, LogEvents);
        if (ipcProcess is not null && !await WaitForExitAsync(ipcProcess, SystemSettings.IpcServiceStopTimeoutInSeconds))
            LogError(string.Format(Localize[Translations.Starter_HostingPaper_FailedToStopIpc_Format], ipcProcess.Id));

        // Both references are dropped so the next start or stop does not reuse exited processes.
        _apiProcess = _ipcProcess = null;
        _status = ServerStatusTypes.Stopped;
        LogInfo(Localize[Translations.Starter_HostingPaper_ApiStopped_Message]);
    }

    /// <summary>
    /// Returns true when the process exits within timeoutSeconds and false on timeout; it never
    /// kills the process.
    /// </summary>
    private static async Task<bool> WaitForExitAsync(Process process, int timeoutSeconds)
    {
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));
        try
        {
            await process.WaitForExitAsync(timeout.Token);
            return true;
        }
        catch (OperationCanceledException)
        {
            return false;
        }
    }

    /// <summary>
    /// Runs on the pipe listener thread or on the process Exited thread, so the render is
    /// marshalled through InvokeAsync.
    /// </summary>
    private void OnApiServerStatusChanged(object? sender, PipelineServerEventArgs e)
    {
        // The is-or pattern binds before &&, so this reads (Stopped or Error) and no stop
        // requested and status Running; a failure during Starting is handled by StartServerAsync
        // instead.
        if (e.State is PipelineServerClientState.Stopped or PipelineServerClientState.Error && !_stopRequested && _status == ServerStatusTypes.Running)
        {
            LogEvents.Publish(Localize[Translations.Starter_HostingPaper_ApiUnexpectedStop_Message]);
            SelfHostUtils.Kill(_ipcProcess, LogEvents);
            _status = ServerStatusTypes.Stopped;
        }
        LogEvents.Publish($"[SYS] API service state: {e.State}");
        _ = InvokeAsync(StateHasChanged);
    }

    protected override void Dispose(bool disposing)
    {
        // Unsubscribes because the injected pipe server keeps raising events after this component
        // is gone.
        PipelineServer.OnApiServerStatusChanged -= OnApiServerStatusChanged;
        base.Dispose(disposing);
    }
}
