namespace LanriNor.Mobile.Client.Starter.Models;

/// <summary>
/// System wide settings applied globaly to application.
/// </summary>
public class SystemSettings
{
    /// <summary>
    /// Application configuration section name.
    /// </summary>
    public static readonly string ConfigurationSectionName = "SystemSettings";

    /// <summary>
    /// Gets or sets the timeout in seconds for each health check attempt.
    /// </summary>
    public int HealthCheckTimeoutInSeconds { get; set; } = 3;

    /// <summary>
    /// Gets or sets the interval in seconds between health check retries.
    /// </summary>
    public int HealthCheckRetryIntervalInSeconds { get; set; } = 1;

    /// <summary>
    /// Gets or sets the total number of retries for performing a health check.
    /// </summary>
    public int HealthCheckTotalRetries { get; set; } = 4;

    /// <summary>
    /// Gets or sets the total number of retry attempts when starting the API service.
    /// </summary>
    public int ApiServiceStartTotalRetries { get; set; } = 3;

    /// <summary>
    /// Gets or sets the interval in seconds to wait between API service start retry attempts.
    /// </summary>
    public int ApiServiceStartRetryIntervalInSeconds { get; set; } = 2;

    /// <summary>
    /// Gets or sets the delay in seconds to wait after the API service exits unexpectedly.
    /// </summary>
    public int ApiServiceStartUnexpectedExitDelayInSeconds { get; set; } = 5;

    /// <summary>
    /// Gets or sets the timeout in seconds for the API service to start up.
    /// </summary>
    public int ApiServiceStartupTimeoutInSeconds { get; set; } = 2 * 30;

    /// <summary>
    /// Gets or sets the timeout in seconds for stopping the API service.
    /// </summary>
    public int ApiServiceStopTimeoutInSeconds { get; set; } = 30;

    /// <summary>
    /// Gets or sets the timeout in seconds for stopping the IPC service.
    /// </summary>
    public int IpcServiceStopTimeoutInSeconds { get; set; } = 10;

    /// <summary>
    /// Gets or sets the timeout in seconds for connecting to the starter pipeline.
    /// </summary>
    public int StarterPipelineConnectTimeoutInSeconds { get; set; } = 30;

    /// <summary>
    /// Gets or sets the timeout in seconds when sending messages to the starter pipeline.
    /// </summary>
    public int StarterPipelineSendTimeoutInSeconds { get; set; } = 3;

    /// <summary>
    /// Gets or sets the timeout in seconds for pipeline connection attempts.
    /// </summary>
    public int PipelineConnectionTimeoutInSeconds { get; set; } = 30;

    /// <summary>
    /// Gets or sets the timeout in seconds when sending messages through the pipeline.
    /// </summary>
    public int PipelineSendTimeoutInSeconds { get; set; } = 5;

    /// <summary>
    /// Gets or sets the period in seconds for detecting advanced function usage.
    /// </summary>
    public int AdvancedFunctionsDetectionPeriodInSeconds { get; set; } = 3;
}
