/*
 * Copies the file name and both version strings of a FileVersionInfo into the shared transfer
 * object.
 */
using System.Diagnostics;

namespace LanriNor.Mobile.Shared.Domain.Dtos.System;

public static class FileVersionInfoDtoExtensions
{
    public static FileVersionInfoDto ToDto(this FileVersionInfo info) => new()
    {
        FileName = info.FileName,
        FileVersion = info.FileVersion,
        ProductVersion = info.ProductVersion,
    };
}
