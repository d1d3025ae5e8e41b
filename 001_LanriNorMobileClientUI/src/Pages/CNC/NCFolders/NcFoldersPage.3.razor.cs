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

    private async Task<ErrorOr<Success>> OnUploadAsync(int id)
    {
        var fileContent = System.Text.Encoding.UTF8.GetBytes(_currentURL);

        if (_currentURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            _currentURL = _currentURL["https://".Length..];
        }
        else if (_currentURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            _currentURL = _currentURL["http://".Length..];
        }

        _currentURL = _currentURL.Replace("/", "__");
        var fileName = _currentURL + ".lnk";

        // Zero means no existing file, so a new one is uploaded under the derived name; otherwise
        // only the content of the current entry changes and its name stays.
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

    /// <summary>
    /// Cached CNC data is cleared before the grid reloads so the new file is listed.
    /// </summary>
    private async Task<Success> OnSaveSuccessAsync()
    {
        CncApi.InvalidateCncCache();
        _foldersGrid?.Reload();

        return Result.Success;
    }
    #endregion Handler
}
