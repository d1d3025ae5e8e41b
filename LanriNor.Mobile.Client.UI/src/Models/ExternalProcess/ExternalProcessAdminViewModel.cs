/*
 * Form model for the external-process admin page, filled from an ExternalProcessResponse with
 * every field copied one to one.
 */
using LanriNor.Mobile.Client.Application.Http.ExternalProcess;

namespace LanriNor.Mobile.Client.UI.Models.ExternalProcess;

public class ExternalProcessAdminViewModel
{
    public int Id { get; set; }
    /// <summary>
    /// String fields start empty rather than null, so bound inputs have a value before a response
    /// is mapped in.
    /// </summary>
    public string ProcessName { get; set; } = string.Empty;
    public string ExecutableFile { get; set; } = string.Empty;
    public bool UseShellExecute { get; set; }
    public string Arguments { get; set; } = string.Empty;
    public string WorkingDirectory { get; set; } = string.Empty;
    /// <summary>
    /// HideWindow and IsDisabled start false for a new entry.
    /// </summary>
    public bool HideWindow { get; set; }
    public bool IsDisabled { get; set; }
}

public static class ExternalProcessAdminExtensions
{
    public static ExternalProcessAdminViewModel ToViewModel(this ExternalProcessResponse response) => new()
    {
        Id = response.Id, ProcessName = response.ProcessName, ExecutableFile = response.ExecutableFile,
        UseShellExecute = response.UseShellExecute, Arguments = response.Arguments,
        WorkingDirectory = response.WorkingDirectory, HideWindow = response.HideWindow, IsDisabled = response.IsDisabled
    };
}
