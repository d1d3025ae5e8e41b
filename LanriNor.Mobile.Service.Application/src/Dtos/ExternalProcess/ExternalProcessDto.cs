/*
 * Adds a required Id to the creation settings, so a stored external process carries both its
 * settings and its identifier.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.ExternalProcess;

public record ExternalProcessDto(string ProcessName, string ExecutableFile, bool UseShellExecute, string Arguments, string WorkingDirectory, bool HideWindow, bool IsDisabled) : CreateExternalProcessDto(ProcessName, ExecutableFile, UseShellExecute, Arguments, WorkingDirectory, HideWindow, IsDisabled)
{
	public required int Id { get; set; }
}
