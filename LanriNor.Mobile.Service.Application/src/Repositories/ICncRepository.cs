using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    /// <summary>
    /// Folders are filtered by user id as well as OData options, so results can differ between
    /// users.
    /// </summary>
    public interface ICncRepository
    {
        /// <summary>
        /// Retrieves a collection of NC folders and their associated files,  applying optional filtering, sorting, and
        /// paging via OData query options.
        /// </summary>
        /// <remarks>Use this method to query NC folders and their files with support for OData features
        /// such as  filtering, sorting, and paging. The result includes both the requested data and a flag  indicating
        /// whether more data is available beyond the current page.</remarks>
        /// <param name="options">The OData query options that define filtering, sorting, and paging for the query.</param>
        /// <param name="request">The request containing an optional search filter for the NC folder name.</param>
        /// <param name="userId">The id of the current user.</param>
        /// <returns>An <see cref="ODataResult"/> containing the matching NC folders and their files, including a flag indicating
        /// whether additional data can be retrieved using paging.</returns>
        ODataResult GetNCFolders(ODataQueryOptions<Ncfolder> options, NcFolderDto request, int userId);

        /// <summary>
        /// Folder updates take no user name, unlike file updates and uploads, which record the
        /// acting user.
        /// </summary>
        Task<ErrorOr<Success>> UpdateNCFolderAsync(int nr, NcFolderUpdateDto payload, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates the properties of the specified NC file asynchronously based on the provided payload.
        /// </summary>
        /// <param name="userName">The user name of the current user.</param>
        /// <param name="nr">The unique identifier of the NC file to update.</param>
        /// <param name="payload">The <see cref="NcFileUpdateDto"/> containing the new values for the NC file properties.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>If the NC file is updated successfully it will return ErrorOr&lt;Success&gt;, otherwise it will return an ErrorOr&lt;Error&gt;.</returns>
        Task<ErrorOr<Success>> UpdateNCFileAsync(string userName, int nr, NcFileUpdateDto payload, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the raw bytes together with a media type and file name, ready to be sent as a
        /// download.
        /// </summary>
        Task<ErrorOr<(byte[] Content, string MediaType, string FileName)>> GetNCFileContentAsync(int nr, CancellationToken cancellationToken = default);

        /// <summary>
        /// Fetches only the file name, avoiding loading the content when just the name is needed.
        /// </summary>
        Task<ErrorOr<string>> GetNCFileFileNameAsync(int nr, CancellationToken cancellationToken = default);

        /// <summary>
        /// A missing number comes back as an error result, not an exception.
        /// </summary>
        Task<ErrorOr<Deleted>> DeleteNCFileAsync(int nr, CancellationToken cancellationToken = default);

        /// <summary>
        /// Saves an NC file to a specific folder as a user process.
        /// </summary>
        /// <param name="userName">The user name of the current user.</param>
        /// <param name="ncFolderNr">The unique identifier of the NC folder where the NC file should be saved.</param>
        /// <param name="fileName">The name of the NC file.</param>
        /// <param name="fileContent">The content of the NC file.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>If the NC file was saved successfully it will return ErrorOr&lt;Created&gt;, otherwise it will return an ErrorOr&lt;Error&gt;.</returns>
        Task<ErrorOr<Created>> UploadNCFileAsync(string userName, int ncFolderNr, string fileName, byte[] fileContent, CancellationToken cancellationToken = default);

        /// <summary>
        /// The flag chooses the direction of the transfer on the given port; the result describes
        /// the started process rather than its outcome.
        /// </summary>
        Task<ErrorOr<CncProcessStartDto>> RunCNCInterfaceAsync(int fileNr, int portNr, bool isOutCmd, CancellationToken cancellationToken = default);

        /// <summary>
        /// Works on a whole folder, not a single file, and returns the started process details.
        /// </summary>
        Task<ErrorOr<CncProcessStartDto>> RunSpecialFunctionAsync(int ncFolderNr, CancellationToken cancellationToken = default);
    }
}
