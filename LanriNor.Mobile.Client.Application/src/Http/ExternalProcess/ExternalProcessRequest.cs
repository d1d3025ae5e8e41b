/*
 * Adds an Id for an existing process and passes the other launch settings unchanged to the
 * CreateExternalProcessRequest base.
 */
namespace LanriNor.Mobile.Client.Application.Http.ExternalProcess;

public record ExternalProcessRequest(int Id, string ProcessName, string ExecutableFile, bool UseShellExecute,
	string Arguments, string WorkingDirectory, bool HideWindow, bool IsDisabled) : CreateExternalProcessRequest(ProcessName,
	ExecutableFile, UseShellExecute, Arguments, WorkingDirectory, HideWindow, IsDisabled);
