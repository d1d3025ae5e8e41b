/*
 * Positional record carrying three strings (file name, working directory, arguments) for starting
 * a process.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Cnc;

public record CncProcessStartDto(string FileName, string WorkingDirectory, string Arguments);
