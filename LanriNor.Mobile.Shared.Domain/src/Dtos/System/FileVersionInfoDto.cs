namespace LanriNor.Mobile.Shared.Domain.Dtos.System;

/// <summary>
/// Version data of an executable file.
/// </summary>
public class FileVersionInfoDto
{
    public string FileName { get; set; } = string.Empty;

    public string? FileVersion { get; set; }

    public string? ProductVersion { get; set; }
}
