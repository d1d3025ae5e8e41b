/*
 * Request record for creating an external process; its seven positional values are passed
 * unchanged to the ExternalProcessBase constructor.
 */
namespace LanriNor.Mobile.Client.Application.Http.ExternalProcess;

public record CreateExternalProcessRequest(string ProcessName, string ExecutableFile, bool UseShellExecute, string Arguments, string WorkingDirectory, bool HideWindow, bool IsDisabled) : ExternalProcessBase(ProcessName, ExecutableFile, UseShellExecute, Arguments, WorkingDirectory, HideWindow, IsDisabled);
