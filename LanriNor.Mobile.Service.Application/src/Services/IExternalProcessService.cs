using ErrorOr;
using LanriNor.Mobile.Service.Application.Dtos.ExternalProcess;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// The stored external process definitions, and starting them on the service's machine.
/// </summary>
public interface IExternalProcessService
{
    Task<ErrorOr<List<ExternalProcessDto>>> GetAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<ExternalProcessDto>> GetAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the id of the new definition.
    /// </summary>
    Task<ErrorOr<int>> CreateAsync(CreateExternalProcessDto externalProcess, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateAsync(ExternalProcessDto externalProcess, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteAsync(string processName, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteBatchAsync(IEnumerable<int> ids, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> IsExistAsync(string processName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Starts the named process (the request's arguments replace the stored ones) and returns its
    /// operating-system process id.
    /// </summary>
    Task<ErrorOr<int>> RunAsync(RunExternalProcessDto request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Starts the named process and yields its standard output line by line until it ends.
    /// </summary>
    Task<ErrorOr<IAsyncEnumerable<string>>> RunWithResultAsync(RunExternalProcessDto request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Success while the process with this id is still running.
    /// </summary>
    ErrorOr<Success> Check(int processId);
}
