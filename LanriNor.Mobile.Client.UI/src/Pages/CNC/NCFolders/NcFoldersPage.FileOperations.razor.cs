/*
 * Wraps the CNC API's delete, update and upload calls for NC files with the page's follow-up work.
 * Each call passes the page's CancellationToken. On success the CNC cache is invalidated before
 * the page refreshes, so the refresh reads fresh data. Failures are logged using the first error
 * and returned to the caller unchanged.
 */
#pragma warning disable CA1812, S4487
using System.Text.Json;
using System.Web;
using DevExpress.Blazor;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Shared.Domain.Dtos.Cnc;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

/// <summary>
///     Razor code behind.
/// </summary>
public partial class NcFoldersPage : WtComponentBase
{
    private Task<ErrorOr<Success>> Delete(int nr)
    {
        return CncApi.DeleteNCFileAsync(nr, CancellationToken)
            .ThenAsync(async a =>
            {
                // Removes the deleted file from the selection by its number, assigning a newly
                // built list.
                _selectedRows = _selectedRows.Where(x => x.Nr != nr).ToList();
                CncApi.InvalidateCncCache();
                await SetMatchingObjectFilesAsync();
                return Result.Success;
            })
            .ElseAsync(async errors =>
            {
                // Only the first error's type is checked. On a conflict the page cleans up as it
                // does on success, but the errors are still returned to the caller.
                if (errors[0].Type is ErrorType.Conflict)
                {
                    LogWarning(message: "The NC File reference removed from here, but it is in use somewhere else and cannot be deleted.");
                    _selectedRows = _selectedRows.Where(x => x.Nr != nr).ToList();
                    CncApi.InvalidateCncCache();
                    await SetMatchingObjectFilesAsync();
                }
                else
                {
                    LogError(message: $"An error occurred while deleting NC File: {errors[0].Description}");
                }
                return errors;
            });
    }

    private Task<ErrorOr<Success>> Update(int nr, NcFileUpdateRequest ncu)
    {
        return CncApi.UpdateNCFileAsync(nr, ncu, CancellationToken)
            .ThenAsync(async a =>
            {
                CncApi.InvalidateCncCache();
                await SetMatchingObjectFilesAsync();
                return Result.Success;
            })
            .Else(errors =>
            {
                LogError(message: $"An error occurred while updating comment for: {errors[0].Description}");
                return errors;
            });
    }

    private Task<ErrorOr<Success>> UploadNCFile(PhotoData photoData)
    {
        // The file is attached to whichever entry _currentEntry holds when the call starts.
        return CncApi.UploadNCFileAsync(_currentEntry.Nr, photoData.FileName, photoData.ImageData, CancellationToken)
            .ThenAsync(async result =>
            {
                CncApi.InvalidateCncCache();
                // Reloads the folder grid instead of refreshing the matching object files; the
                // reload is skipped while the grid reference is null.
                _foldersGrid?.Reload();
                return Result.Success;
            })
            .Else(errors =>
            {
                LogError(message: $"An error occurred while uploading NC File: {errors[0].Description}");
                return errors;
            });
    }
}
