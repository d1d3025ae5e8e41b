/*
 * Declares remote handling of external processes: a check whether the service is allowed, listing,
 * fetching, creating, updating and deleting process definitions, and starting runs. All members
 * except RunWithResultAsync return ErrorOr values; that member streams strings instead.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.ExternalProcess;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IExternalProcessApi
{
    Task<ErrorOr<bool>> IsServiceAllowedAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<IEnumerable<ExternalProcessResponse>>> GetAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<ExternalProcessResponse>> GetAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<ExternalProcessIdResponse>> CreateAsync(CreateExternalProcessRequest request, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateAsync(ExternalProcessRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// A single delete goes by process name and a batch delete by numeric ids; DeleteBatch lacks
    /// the Async suffix but still returns a Task.
    /// </summary>
    Task<ErrorOr<Deleted>> DeleteAsync(string processName, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteBatch(IEnumerable<int> ids, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> IsExistAsync(string processName, CancellationToken cancellationToken = default);

    /// <summary>
    /// RunAsync returns an id response, and CheckAsync takes a process id.
    /// </summary>
    Task<ErrorOr<ExternalProcessIdResponse>> RunAsync(RunExternalProcessRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Yields strings as the stream is enumerated and has no ErrorOr wrapper, so failures cannot
    /// arrive as ErrorOr errors.
    /// </summary>
    IAsyncEnumerable<string> RunWithResultAsync(RunExternalProcessRequest request, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> CheckAsync(int processId, CancellationToken cancellationToken = default);
}
