/*
 * Serves machines, RC states and data paths through OData queries on repositories, and handles
 * presetting for LanriNor. Most methods run inside the base class's ErrorHandlerContext or
 * ErrorHandlerContextAsync and return ErrorOr results, while GetRCState and GetMachine return the
 * repository query unwrapped. The presetting path lists files for a version under the configured
 * PresettingDir. ExecutePresettingAsync then drops a command file into the folder stored as the
 * presetting data exchange data path.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class WtCoreService(
    ILogger<WtCoreService> logger,
    IRcstateRepository rcstateRepository,
    IMachineRepository machineRepository,
    IDataPathRepository dataPathRepository,
    IOptions<UserFolders> userFolders) : InfrastructureBase(logger), IWtCoreService
{
    /// <summary>
    /// The repository call runs synchronously; Task.FromResult only adapts its result to the async
    /// wrapper.
    /// </summary>
    public Task<ErrorOr<ODataResult>> GetRCStatesAsync(ODataQueryOptions<Rcstate> options) =>
        ErrorHandlerContextAsync(() => Task.FromResult(rcstateRepository.GetRCStates(options).ToErrorOr()));

    /// <summary>
    /// Returns the query itself; it runs, and may fail, only when the caller enumerates it, outside
    /// any error handler.
    /// </summary>
    public IQueryable<Rcstate> GetRCState(int id) => rcstateRepository.GetRCState(id);

    public Task<ErrorOr<ODataResult>> GetMachinesAsync(ODataQueryOptions<Machine> options) =>
        ErrorHandlerContextAsync(() => Task.FromResult(machineRepository.GetMachines(options).ToErrorOr()));

    public IQueryable<Machine> GetMachine(int id) => machineRepository.GetMachine(id);

    public Task<ErrorOr<ODataResult>> GetDataPathsAsync(ODataQueryOptions<DataPath> options) =>
        ErrorHandlerContextAsync(() => Task.FromResult(dataPathRepository.GetDataPathsAsync(options).ToErrorOr()));

    /// <summary>
    /// The newest running LanriNor process, as "name|path".
    /// </summary>
    public ErrorOr<string> GetLastStartedLanriNor() =>
        ErrorHandlerContext<string>(() =>
        {
            // Picks the most recently started live process whose name begins with "LanriNor" in
            // any case; of a LanriNor started first and a LanriNorX started later, LanriNorX is
            // returned.
            var process = Process.GetProcesses()
                .Where(p => p.ProcessName.StartsWith("LanriNor", StringComparison.OrdinalIgnoreCase) && !p.HasExited)
                .OrderByDescending(p => p.StartTime)
                .FirstOrDefault();

            return process is null
                ? Error.NotFound("WtCore.LanriNorNotStarted", "No started LanriNor found")
                : $"{process.ProcessName}|{process.MainModule?.FileName}";
        });

    /// <summary>
    /// The files in the version's folder under the presetting folder.
    /// </summary>
    public Task<ErrorOr<List<string>>> GetPresettingFilesAsync(string lanriNorVersion, CancellationToken cancellationToken = default) =>
        ErrorHandlerContextAsync<List<string>>(() =>
        {
            // If lanriNorVersion is an absolute path, Path.Combine returns it as-is and
            // PresettingDir is ignored.
            var folder = Path.Combine(userFolders.Value.PresettingDir, lanriNorVersion);
            // Only file names are returned, not full paths; a missing folder and an empty folder
            // both end in NotFound.
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).ToList() : [];

            return Task.FromResult<ErrorOr<List<string>>>(files.Count == 0
                ? Error.NotFound("WtCore.NoPresettingFiles", $"No presetting files in '{folder}'")
                : files!);
        });

    /// <summary>
    /// Hands the presetting command to LanriNor as a file in its presetting data exchange folder.
    /// </summary>
    public Task<ErrorOr<Success>> ExecutePresettingAsync(string presettingParameters, string source, int id, CancellationToken cancellationToken = default) =>
        ErrorHandlerContextAsync(async () =>
            await dataPathRepository.GetDataPathByNameAsync(DataPathsConsts.DP_NAME_PRESETTING_DATA_EXCHANGE, null, cancellationToken)
                .ThenAsync(async dataPath =>
                {
                    // The name joins source, id and local time to the millisecond, e.g. source
                    // "Web" and id 12 give "Web_12_<yyyyMMddHHmmssfff>.txt"; two calls in the same
                    // millisecond with the same values overwrite one file.
                    var file = Path.Combine(dataPath.DataPathValue, $"{source}_{id}_{DateTime.Now:yyyyMMddHHmmssfff}.txt");
                    // The file holds three lines in this order: source, id, then the presetting
                    // parameters.
                    await File.WriteAllLinesAsync(file, [source, id.ToString(), presettingParameters], cancellationToken);
                    return Result.Success;
                }));
}
