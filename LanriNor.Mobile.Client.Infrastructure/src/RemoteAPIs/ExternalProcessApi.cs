/*
 * Client for the ExternalProcess controller: it lists, reads, creates, updates and deletes
 * processes, checks whether a process exists, starts a run, streams a run's output and checks a
 * run. No cache parameter is used here. Guard clauses return an ErrorOr validation error, without
 * making any HTTP call, when a process name is blank or the run request is null. Create is sent as
 * PUT and update as POST, the reverse of the usual REST pairing, so the verbs must match the
 * server.
 */
namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.ExternalProcess;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;

/// <inheritdoc />
internal class ExternalProcessApi : RemoteApiBase, IExternalProcessApi
{
    private const string ExternalProcessControllerName = "ExternalProcess";
    /// <summary>
    /// Used as the name of a query parameter, not as a path segment.
    /// </summary>
    private const string ProcessNameSegment = "processName";

    public ExternalProcessApi(IApiHttpService apiHttpService) : base(apiHttpService)
    {
    }

    /// <summary>
    /// GET ExternalProcess/IsServiceAllowed, with the body read as a bool.
    /// </summary>
    public async Task<ErrorOr<bool>> IsServiceAllowedAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<bool>(
            GetUrl(ExternalProcessControllerName).AppendPathSegments("IsServiceAllowed").ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<IEnumerable<ExternalProcessResponse>>> GetAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<IEnumerable<ExternalProcessResponse>>(
            GetUrl(ExternalProcessControllerName).ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<ExternalProcessResponse>> GetAsync(int id, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<ExternalProcessResponse>(
            GetUrl(ExternalProcessControllerName).AppendPathSegment(id).ToUri(),
            cancellationToken
        );
    }

    /// <summary>
    /// Sent as PUT to the collection URL; the reply carries the new process's id.
    /// </summary>
    public async Task<ErrorOr<ExternalProcessIdResponse>> CreateAsync(CreateExternalProcessRequest request, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.PutAsync<CreateExternalProcessRequest, ExternalProcessIdResponse>(
            GetUrl(ExternalProcessControllerName).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<Updated>> UpdateAsync(ExternalProcessRequest request, CancellationToken cancellationToken = default)
    {
        // Sent as POST to the collection URL, with no id in the path.
        return await ApiHttpService.PostAsync<ExternalProcessRequest, Updated>(
            GetUrl(ExternalProcessControllerName).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<Deleted>> DeleteAsync(string processName, CancellationToken cancellationToken = default)
    {
        // Null, empty or whitespace-only names fail here with code "General.Validation", and no
        // request is sent.
        if (string.IsNullOrWhiteSpace(processName))
        {
            return Error.Validation(
                "General.Validation",
                $"Value cannot be null or whitespace: processName"
            );
        }

        // The process is identified by query string, as in ExternalProcess?processName=..., and
        // not by path.
        return await ApiHttpService.DeleteAsync<Deleted>(
            GetUrl(ExternalProcessControllerName).AppendQueryParam(ProcessNameSegment, processName, false).ToUri(),
            cancellationToken
        );
    }

    /// <summary>
    /// DELETE with the id list as the request body, sent to ExternalProcess/BatchDelete; an empty
    /// list is still sent.
    /// </summary>
    public async Task<ErrorOr<Deleted>> DeleteBatch(IEnumerable<int> ids, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.DeleteAsync<IEnumerable<int>, Deleted>(
            GetUrl(ExternalProcessControllerName).AppendPathSegments("BatchDelete").ToUri(),
            ids,
            cancellationToken
        );
    }

    /// <summary>
    /// No value is read from the body; the answer is whether the returned ErrorOr holds Success or
    /// errors.
    /// </summary>
    public async Task<ErrorOr<Success>> IsExistAsync(string processName, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(processName))
        {
            return Error.Validation(
                "General.Validation",
                $"Value cannot be null or whitespace: processName"
            );
        }

        // Same name guard as DeleteAsync, then GET ExternalProcess/IsExist?processName=...
        return await ApiHttpService.GetAsync<Success>(
            GetUrl(ExternalProcessControllerName).AppendPathSegments("IsExist").AppendQueryParam(ProcessNameSegment, processName, false).ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<ExternalProcessIdResponse>> RunAsync(RunExternalProcessRequest request, CancellationToken cancellationToken = default)
    {

        // A null request returns a validation error instead of reaching the POST.
        if (request == null)
        {
            return Error.Validation(
                "General.Validation",
                $"Value cannot be null: request"
            );
        }

        return await ApiHttpService.PostAsync<RunExternalProcessRequest, ExternalProcessIdResponse>(
            GetUrl(ExternalProcessControllerName).AppendPathSegments("Run").ToUri(),
            request,
            cancellationToken
        );
    }

    /// <summary>
    /// Not async: it returns the stream at once, each element is read as a string, and the
    /// request's fields travel in the query string through AppendRunWithResultQueryParams because
    /// this is a GET.
    /// </summary>
    public IAsyncEnumerable<string> RunWithResultAsync(RunExternalProcessRequest request, CancellationToken cancellationToken = default)
    {
        return ApiHttpService.GetStreamedAsync<string>(
            GetUrl(ExternalProcessControllerName).AppendPathSegments("RunWithResult").AppendRunWithResultQueryParams(request).ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<Success>> CheckAsync(int processId, CancellationToken cancellationToken = default)
    {
        // The id is placed in the path, for example processId 12 gives ExternalProcess/Check/12.
        return await ApiHttpService.GetAsync<Success>(
            GetUrl(ExternalProcessControllerName).AppendPathSegments($"Check/{processId}").ToUri(),
            cancellationToken
        );
    }
}
