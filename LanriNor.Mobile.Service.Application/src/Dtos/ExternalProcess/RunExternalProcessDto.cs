/*
 * Carries a process name and optional arguments for running it.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.ExternalProcess;

public class RunExternalProcessDto
{
    public string ProcessName { get; set; }
    public string? Arguments { get; set; }
}
