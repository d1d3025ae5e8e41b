/*
 * Process launch settings used as the base of ExternalProcessResponse.
 */
namespace LanriNor.Mobile.Client.Application.Http.ExternalProcess;

public record ExternalProcessBase(string ProcessName, string ExecutableFile, bool UseShellExecute,
	string Arguments, string WorkingDirectory, bool HideWindow, bool IsDisabled);
