/*
 * Holds the settings for launching an external program: executable, process name, arguments,
 * working directory, shell and hidden-window flags, plus a disabled switch.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web;

public class ExternalProcess : EntityBase
{
    public string? ProcessName { get; set; }
    public string? ExecutableFile { get; set; }
    public bool UseShellExecute { get; set; }
    public string? Arguments { get; set; }
    public string? WorkingDirectory { get; set; }
    public bool HideWindow { get; set; }
    public bool IsDisabled { get; set; }
}
