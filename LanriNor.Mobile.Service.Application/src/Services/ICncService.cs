/*
 * Serves CNC folders and files. Folders are listed through OData with a request DTO and the user's
 * id, and folder or file metadata can be updated. Files can be downloaded as content with MIME
 * type and name, or asked for just their name. They can also be deleted and uploaded into a
 * folder. Two more calls run the CNC interface for a file on a port and run a folder's special
 * function.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

public interface ICncService
{
    /// <summary>
    /// Takes the user id so the listing can depend on that user, unlike the other calls here.
    /// </summary>
    Task<ErrorOr<ODataResult>> GetNCFoldersAsync(
        ODataQueryOptions<Ncfolder> options,
        NcFolderDto request,
        int userId,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateNCFolderAsync(
        int nr,
        NcFolderUpdateDto payload,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateNCFileAsync(
        string userName,
        int nr,
        NcFileUpdateDto payload,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Success yields a tuple of raw bytes, content type and file name, enough to build a file
    /// download response.
    /// </summary>
    Task<ErrorOr<(byte[] fileContent, string contentType, string fileName)>> GetNCFileContentAsync(
        int nr,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<string>> GetNCFileFileNameAsync(
        int nr,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteNCFileAsync(
        int nr,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The whole file arrives in memory as a byte array, along with the target folder number and
    /// the uploading user's name.
    /// </summary>
    Task<ErrorOr<Created>> UploadNCFileAsync(
        string userName,
        int ncFolderNr,
        string fileName,
        byte[] fileContent,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// isOutCmd chooses the transfer direction; the port number picks the interface port for the
    /// given file.
    /// </summary>
    Task<ErrorOr<Success>> RunCNCInterfaceAsync(
        int fileNr,
        int portNr,
        bool isOutCmd,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the same content, type and name tuple as a file download, built from a folder number
    /// rather than a file number.
    /// </summary>
    Task<ErrorOr<(byte[] fileContent, string contentType, string fileName)>> RunSpecialFunctionAsync(
        int ncFolderNr,
        CancellationToken cancellationToken = default);
}
