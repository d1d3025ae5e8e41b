/*
 * HTTP retry settings defaulting to 3 retries with 1000 ms waits.
 */
namespace LanriNor.Mobile.Client.Domain.Settings;

public class HttpRetryPolicySettings {
    public int RetryCount { get; set; } = 3;
    public int WaitInMilliSecs { get; set; } = 1000;
    /// <summary>
    /// The configuration section name equals the class name.
    /// </summary>
    public static readonly string ConfigurationSectionName = nameof(HttpRetryPolicySettings);
}
