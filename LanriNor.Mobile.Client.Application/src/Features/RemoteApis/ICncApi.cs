/*
 * Declares the client contract for CNC data: machines, classifications, folders, files and ports,
 * read through OData queries, plus folder and file type images, file content streams, uploads,
 * copies, edits and deletes, and runs of import, export and special functions. Every call except
 * the cache call returns an ErrorOr value, so errors come back as data. Many members are
 * overloads: without an id they return an OData response, and with an id a single entity.
 */
using ErrorOr;
using Microsoft.JSInterop;
using LanriNor.Mobile.Client.Application.Http.Cnc;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.Cnc;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface ICncApi
{
    /// <summary>
    /// Has no parameters and no result, so any effect lies in state held by the implementation.
    /// </summary>
    void InvalidateCncCache();

    Task<ErrorOr<ODataResponse<Ncmachine>>> GetNCMachinesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<Ncmachine>> GetNCMachineAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Overloaded: without an id this returns an OData response of NcfolderStati, and with an id a
    /// single NcfolderStati.
    /// </summary>
    Task<ErrorOr<ODataResponse<NcfolderStati>>> GetNCClassificationsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<NcfolderStati>> GetNCClassificationsAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the other list calls, folder listing also accepts an optional NcFolderRequest next to
    /// the OData request.
    /// </summary>
    Task<ErrorOr<ODataResponse<Ncfolder>>> GetNCFoldersAsync(ODataRequest? request = null, NcFolderRequest? folderRequest = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<Ncfolder>> GetNCFoldersAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Images come back as a string, not a stream; width and height are both optional and nullable.
    /// </summary>
    Task<ErrorOr<string>> GetNCFolderImageAsync(int id, int? width, int? height, CancellationToken cancellationToken = default);

    Task<ErrorOr<string>> GetNCFileTypeImageAsync(int id, int? width, int? height, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateNCFolderAsync(int id, NcFolderUpdateRequest request, CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResponse<NcfoldersObjectsFile>>> GetNCFolderObjectFilesAsync(ODataRequest request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResponse<NcobjectsFile>>> GetNCFilesAsync(ODataRequest request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<NcobjectsFile>> GetNCFileAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateNCFileAsync(int id, NcFileUpdateRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// HTML content is sent as a string payload, with an optional name.
    /// </summary>
    Task<ErrorOr<Success>> UpdateNCFileHtmlAsync(int id, string payload, string? name = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Content arrives as a Stream; isForDownload is nullable but has no default here, so callers
    /// must pass it.
    /// </summary>
    Task<ErrorOr<Stream>> GetNCFileContentAsync(int id, bool? isForDownload, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteNCFileAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Binary uploads take a byte array and UploadNCFileHtmlAsync takes text; both take a folder
    /// number and the file name with its extension.
    /// </summary>
    Task<ErrorOr<Created>> UploadNCFileAsync(int ncFolderNr, string fileNameWithExtension, byte[] fileContent, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> UploadNCFileHtmlAsync(int ncFolderNr, string fileNameWithExtension, string fileContent, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes a folder number and a file number and returns Success, not Created.
    /// </summary>
    Task<ErrorOr<Success>> CopyNCFileAsync(int ncFolderNr, int ncFileNr, CancellationToken cancellationToken = default);

    /// <summary>
    /// Import and export runs take a file number and a port number; GetNCPortsAsync lists ports for
    /// a folder number and file number pair.
    /// </summary>
    Task<ErrorOr<Success>> RunCNCImportInterfaceAsync(int fileNr, int portNr, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> RunCNCExportInterfaceAsync(int fileNr, int portNr, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes an IJSRuntime, so callers must pass the JavaScript interop runtime, which is available
    /// inside a Blazor component or service.
    /// </summary>
    Task<ErrorOr<Success>> RunSpecialFunctionAsync(int ncFolderNr, IJSRuntime jsRuntime, CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResponse<Ncport>>> GetNCPortsAsync(int ncFolderNr, int ncFileNr, ODataRequest? request = null, CancellationToken cancellationToken = default);
}
