/*
 * Exposes CNC folder and file operations by delegating to ICncRepository, and starts external
 * processes whose start data the repository supplies. Folder reads go through the base class's
 * GetOrCreateAsync under a fixed key and the user id. Folder and file updates run inside
 * ExpireAsync with Ncfolder or NcobjectsFile as the type argument. The remaining file calls return
 * the repository task unchanged. RunCNCInterfaceAsync first gets a CncProcessStartDto from the
 * repository and only then starts and waits on a process, while RunSpecialFunctionAsync reads the
 * file named by that DTO's Arguments.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Services
{
    internal class CncService : ServiceBase, Application.Services.ICncService
    {
        private readonly ICncRepository _cncRepository;
        /// <summary>
        /// Fixed key part for folder reads; together with the user id it is what GetNCFoldersAsync
        /// hands to GetOrCreateAsync.
        /// </summary>
        private const string CACHE_KEY_GET_NCFOLDERS = "GetNCFolders";
        public CncService(ILogger<CncService> logger, IMemoryCache cache, IHttpContextAccessor httpContextAccessor, IJsonSerialization jsonSerialization, ICncRepository cncRepository) : base(logger, cache, httpContextAccessor, jsonSerialization)
        {
            _cncRepository = cncRepository;
        }

        /// <summary>
        /// Interface to get the cnc folders with odata
        /// </summary>
        /// <param name="options"></param>
        /// <param name="request"></param>
        /// <param name="userId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr<ODataResult)
        public async Task<ErrorOr<Application.Dtos.OData.ODataResult>> GetNCFoldersAsync(ODataQueryOptions<Ncfolder> options, NcFolderDto request, int userId, CancellationToken cancellationToken = default)
        {
            // Only the key constant and userId go to GetOrCreateAsync; options and request reach
            // just the factory, and cancellationToken is not used. The repository call is
            // synchronous, so its value is converted with ToErrorOr and wrapped in a completed
            // task.
            ErrorOr<Application.Dtos.OData.ODataResult> result = await GetOrCreateAsync<Ncfolder, Application.Dtos.OData.ODataResult>(CACHE_KEY_GET_NCFOLDERS, userId, () =>
            {
                return Task.FromResult(_cncRepository.GetNCFolders(options, request, userId).ToErrorOr());
            });
            return result;
        }

        /// <summary>
        /// Interface to update a ncfolder (Arbeitsvorgang)
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="payload"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOy<Success)
        public async Task<ErrorOr<Success>> UpdateNCFolderAsync(int nr, NcFolderUpdateDto payload, CancellationToken cancellationToken = default)
        {
            // The repository update runs inside ExpireAsync with Ncfolder as the type argument,
            // the same one GetNCFoldersAsync reads under, and its ErrorOr result is returned as
            // is.
            ErrorOr<Success> result = await ExpireAsync<Ncfolder, Success>(() => { return _cncRepository.UpdateNCFolderAsync(nr, payload, cancellationToken); });
            return result;
        }

        /// <summary>
        /// Interface to update a ncfile (NC-Teil)
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="nr"></param>
        /// <param name="payload"></param>
        /// <param name="cancellationToken"></param>
        public async Task<ErrorOr<Success>> UpdateNCFileAsync(string userName, int nr, NcFileUpdateDto payload, CancellationToken cancellationToken = default)
        {
            // Same pattern as the folder update, but with NcobjectsFile as the type argument.
            ErrorOr<Success> result = await ExpireAsync<NcobjectsFile, Success>(() => { return _cncRepository.UpdateNCFileAsync(userName, nr, payload, cancellationToken); });
            return result;
        }

        /// <summary>
        /// Interface to get the content and content type from ncobject file
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr(byte[] fileContent, string contentType, string fileName)
        public Task<ErrorOr<(byte[] fileContent, string contentType, string fileName)>> GetNCFileContentAsync(int nr, CancellationToken cancellationToken = default)
        {
            // Passed straight through without caching; the repository task is returned without
            // awaiting it.
            return _cncRepository.GetNCFileContentAsync(nr, cancellationToken);
        }

        /// <summary>
        /// Interface to get the filename from ncobject file
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr(string}
        public Task<ErrorOr<string>> GetNCFileFileNameAsync(int nr, CancellationToken cancellationToken = default)
        {
            return _cncRepository.GetNCFileFileNameAsync(nr, cancellationToken);
        }

        /// <summary>
        /// Interface to delete a cnc file
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="cancellationToken"></param>
        public Task<ErrorOr<Deleted>> DeleteNCFileAsync(int nr, CancellationToken cancellationToken = default)
        {
            // Unlike the update methods, delete and upload are not wrapped in ExpireAsync, and no
            // base-class cache method is called.
            return _cncRepository.DeleteNCFileAsync(nr, cancellationToken);
        }

        /// <summary>
        /// Interface to upload a ncobject file
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="ncFolderNr"></param>
        /// <param name="fileName"></param>
        /// <param name="fileContent"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr<Created)
        public Task<ErrorOr<Created>> UploadNCFileAsync(string userName, int ncFolderNr, string fileName, byte[] fileContent, CancellationToken cancellationToken = default)
        {
            return _cncRepository.UploadNCFileAsync(userName, ncFolderNr, fileName, fileContent, cancellationToken);
        }

        /// <summary>
        /// Interface to start CNC Interface
        /// </summary>
        /// <param name="fileNr"></param>
        /// <param name="portNr"></param>
        /// <param name="isOutCmd"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr</returns>
        public async Task<ErrorOr<Success>> RunCNCInterfaceAsync(int fileNr, int portNr, bool isOutCmd, CancellationToken cancellationToken = default)
        {
            // The repository decides what to run; an error result is returned before any process
            // is created.
            ErrorOr<CncProcessStartDto> startServiceResult = await _cncRepository.RunCNCInterfaceAsync(fileNr, portNr, isOutCmd, cancellationToken);
            if (startServiceResult.IsError)
            {
                return startServiceResult.Errors;
            }
            CncProcessStartDto startData = startServiceResult.Value;
            try
            {
                using Process process = new Process();
                process.StartInfo.FileName = startData.FileName;
                process.StartInfo.WorkingDirectory = startData.WorkingDirectory;
                process.StartInfo.Arguments = startData.Arguments;
                process.Start();
                // Blocks the thread for up to 1000 * 60 * 60 = 3,600,000 ms, one hour. Neither the
                // bool from WaitForExit nor the exit code is examined, and cancellationToken is
                // not observed. So the method reaches Success whether the process finished or the
                // hour ran out.
                process.WaitForExit(1000 * 60 * 60);
            }
            catch (Exception error)
            {
                // Checking IsEnabled skips the logging call when error logging is off.
                if (Logger.IsEnabled(LogLevel.Error))
                {
                    Logger.LogError(error, "Error while running interface");
                }
                try
                {
                    using Process process = new Process();
                    // Second attempt: the DTO's Arguments becomes the file to open, and
                    // UseShellExecute lets the operating system shell start it, for example
                    // opening a document with its associated program; FileName is not used here.
                    process.StartInfo.FileName = startData.Arguments;
                    process.StartInfo.WorkingDirectory = startData.WorkingDirectory;
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                    process.WaitForExit(1000 * 60 * 60);
                }
                catch (Exception startProcessError)
                {
                    if (Logger.IsEnabled(LogLevel.Error))
                    {
                        Logger.LogError(startProcessError, "Error while running interface");
                    }
                    // Only a failure of this second start becomes an error result, coded
                    // General.Failure with the exception message; the first exception is only
                    // logged.
                    return Error.Failure("General.Failure", startProcessError.Message);
                }
            }
            return Result.Success;
        }

        public async Task<ErrorOr<(byte[] fileContent, string contentType, string fileName)>> RunSpecialFunctionAsync(int ncFolderNr, CancellationToken cancellationToken = default)
        {

            // Errors from the repository are returned unchanged.
            ErrorOr<CncProcessStartDto> result = await _cncRepository.RunSpecialFunctionAsync(ncFolderNr, cancellationToken);
            if (result.IsError)
            {
                return result.Errors;
            }
            // Only the DTO's Arguments is used, as a file path: the file is read whole into
            // memory, and its name part becomes fileName, so a path ending in report.xls gives
            // report.xls. The content type is always application/vnd.ms-excel, and an exception
            // from reading the file is not caught here.
            return (await File.ReadAllBytesAsync(result.Value.Arguments, cancellationToken), "application/vnd.ms-excel", Path.GetFileName(result.Value.Arguments));
        }
    }
}
