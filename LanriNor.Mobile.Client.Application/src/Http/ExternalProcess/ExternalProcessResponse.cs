/*
 * Stored process entry: its Id plus launch settings passed to ExternalProcessBase, so record
 * equality compares all eight values.
 */
namespace LanriNor.Mobile.Client.Application.Http.ExternalProcess;

public record ExternalProcessResponse(int Id, string ProcessName, string ExecutableFile, bool UseShellExecute,
	string Arguments, string WorkingDirectory, bool HideWindow, bool IsDisabled) : ExternalProcessBase(ProcessName,
	ExecutableFile, UseShellExecute, Arguments, WorkingDirectory, HideWindow, IsDisabled);
