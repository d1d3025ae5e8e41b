/*
 * Holds the settings for creating an external process entry: the executable path, its arguments
 * and working directory, shell and window options, and a disabled flag.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.ExternalProcess;

public record CreateExternalProcessDto
{
	/// <summary>
	/// Lets callers create an empty instance and set the properties one by one afterwards.
	/// </summary>
	public CreateExternalProcessDto() { }

	public CreateExternalProcessDto(string processName, string executableFile, bool useShellExecute, string arguments, string workingDirectory, bool hideWindow, bool isDisabled)
	{
		ProcessName = processName;
		ExecutableFile = executableFile;
		UseShellExecute = useShellExecute;
		Arguments = arguments;
		WorkingDirectory = workingDirectory;
		HideWindow = hideWindow;
		IsDisabled = isDisabled;
	}

	public string ProcessName { get; set; }
	public string ExecutableFile { get; set; }
	public bool UseShellExecute { get; set; } = false;
	public string Arguments { get; set; }
	public string WorkingDirectory { get; set; }
	public bool HideWindow { get; set; } = false;
	public bool IsDisabled { get; set; } = false;
}
