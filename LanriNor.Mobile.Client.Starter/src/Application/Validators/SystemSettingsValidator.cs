/*
 * Checks the timing values in SystemSettings for the health check, the services, the IPC pipelines
 * and advanced-function detection, each against a lower bound. Every failing check adds its own
 * message, so one pass reports all bad values instead of stopping at the first. The result is a
 * single failure whose messages are joined with semicolons, or success when nothing fails.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Client.Starter.Models;

namespace LanriNor.Mobile.Client.Starter.Application.Validators;
public class SystemSettingsValidator : IValidateOptions<SystemSettings>
{
    /// <summary>
    /// The name argument is never read, so every named SystemSettings instance gets the same
    /// checks.
    /// </summary>
    public ValidateOptionsResult Validate(string? name, SystemSettings options)
    {
        List<string> errors = new();

        // HealthCheck
        if (options.HealthCheckTimeoutInSeconds < 0)
        {
            // Zero passes here, while most of the timing values below need at least one second.
            errors.Add(nameof(options.HealthCheckTimeoutInSeconds) + " must be non-negative.");
        }

        if (options.HealthCheckRetryIntervalInSeconds < 1)
        {
            errors.Add("HealthCheckIntervalInSeconds must be at least 1 second.");
        }

        // Zero retries is accepted; only a negative count fails.
        if (options.HealthCheckTotalRetries < 0)
        {
            errors.Add(nameof(options.HealthCheckTotalRetries) + " must be non-negative.");
        }

        // ApplicationService
        if (options.ApiServiceStartUnexpectedExitDelayInSeconds < 1)
        {
            errors.Add(nameof(options.ApiServiceStartUnexpectedExitDelayInSeconds) + " must be at least 1 second.");
        }

        if (options.ApiServiceStopTimeoutInSeconds < 1)
        {
            errors.Add(nameof(options.ApiServiceStopTimeoutInSeconds) + " must be at least 1 second.");
        }

        if (options.ApiServiceStartupTimeoutInSeconds < 1)
        {
            errors.Add(nameof(options.ApiServiceStartupTimeoutInSeconds) + " must be at least 1 second.");
        }

        // IPCService
        if (options.IpcServiceStopTimeoutInSeconds < 1)
        {
            errors.Add(nameof(options.IpcServiceStopTimeoutInSeconds) + " must be at least 1 second.");
        }

        // IPC Pipeline
        if (options.StarterPipelineConnectTimeoutInSeconds < 1)
        {
            // The starter pipeline timeouts and the general pipeline timeouts are checked
            // separately, and each must be one second or more.
            errors.Add(nameof(options.StarterPipelineConnectTimeoutInSeconds) + " must be at least 1 second.");
        }

        if (options.StarterPipelineSendTimeoutInSeconds < 1)
        {
            errors.Add(nameof(options.StarterPipelineSendTimeoutInSeconds) + " must be at least 1 second.");
        }

        if (options.PipelineConnectionTimeoutInSeconds < 1)
        {
            errors.Add(nameof(options.PipelineConnectionTimeoutInSeconds) + " must be at least 1 second.");
        }

        if (options.PipelineSendTimeoutInSeconds < 1)
        {
            errors.Add(nameof(options.PipelineSendTimeoutInSeconds) + " must be at least 1 second.");
        }

        // Advanced functions
        if (options.AdvancedFunctionsDetectionPeriodInSeconds < 1)
        {
            errors.Add(nameof(options.AdvancedFunctionsDetectionPeriodInSeconds) + " must be at least 1 second.");
        }

        // For example, a retry count of -1 and an API stop timeout of 0 give
        // "HealthCheckTotalRetries must be non-negative.;ApiServiceStopTimeoutInSeconds must be at
        // least 1 second.", in the order the checks ran.
        return errors.Count > 0 ? ValidateOptionsResult.Fail(string.Join(";", errors)) : ValidateOptionsResult.Success;
    }
}
