/*
 * Mutable record holding one external process entry's settings: executable, arguments, working
 * directory, shell and window flags, and a disabled flag.
 */
namespace LanriNor.Mobile.Client.Domain.Models.ExternalProcess;

public record ExternalProcessItem
{
    public int Id { get; set; }

    /// <summary>
    /// Starts as an empty string rather than null, unlike the nullable Arguments and
    /// WorkingDirectory.
    /// </summary>
    public string ProcessName { get; set; } = string.Empty;

    public string ExecutableFile { get; set; } = string.Empty;

    public bool UseShellExecute { get; set; }

    public string? Arguments { get; set; }

    public string? WorkingDirectory { get; set; }

    public bool HideWindow { get; set; }

    public bool IsDisabled { get; set; }
}
