/*
 * Asks to run a process by name; omitted Arguments stays null.
 */
namespace LanriNor.Mobile.Client.Application.Http.ExternalProcess;

public record RunExternalProcessRequest(string ProcessName, string? Arguments = null);
