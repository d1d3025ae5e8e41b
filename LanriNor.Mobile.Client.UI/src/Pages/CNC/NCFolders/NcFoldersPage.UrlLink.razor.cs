/*
 * Saves the current URL as a ".lnk" file containing its UTF-8 bytes, either uploading a new file
 * under a name derived from the URL or updating an existing file. A successful new upload then
 * clears the CNC cache and reloads the folders grid.
 */
using Blazored.FluentValidation;
using DevExpress.Blazor;
using ErrorOr;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Shared.Domain.Dtos.Cnc;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

public partial class NcFoldersPage
{
    #region Handler

    /// <summary>
    /// An id of zero means create; any other id updates the file of _currentEntry, and the id is
    /// not used otherwise.
    /// </summary>
    private async Task<ErrorOr<Success>> OnUploadAsync(int id)
    {
        var fileContent = System.Text.Encoding.UTF8.GetBytes(_currentURL);

        var linkName = _currentURL;

        // At most one scheme prefix is stripped, matched regardless of case.
        if (linkName.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            linkName = linkName["https://".Length..];
        }
        else if (linkName.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            linkName = linkName["http://".Length..];
        }

        linkName = linkName.Replace("/", "__");
        var fileName = linkName + ".lnk";

        if (id == 0)
        {
            return await CncApi.UploadNCFileAsync(
                _currentEntry.Nr,
                fileName,
                fileContent,
                CancellationToken
            ).ThenAsync(result => OnSaveSuccessAsync()).Else(errors => errors);
        }
        else
        {
            // The update keeps the entry's existing name, clears the comment and replaces the
            // content.
            var dto = new NcFileUpdateRequest()
            {
                Content = fileContent,
                Comment = "",
                Name = _currentEntry.Name
            };

            return await CncApi.UpdateNCFileAsync(
                _currentEntry.Nr,
                dto,
                CancellationToken)
                .ThenAsync(async result =>
                {
                    return Result.Success;
                }).Else(errors => errors);
        }
    }

    private async Task<Success> OnSaveSuccessAsync()
    {
        CncApi.InvalidateCncCache();
        // The reload is skipped when no grid reference is set.
        _foldersGrid?.Reload();

        return Result.Success;
    }
    #endregion Handler
}
