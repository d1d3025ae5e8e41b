/*
 * Declares the client contract for process-side remote calls: locations with their types, places
 * and images, job masters, jobs, steps and statuses, location place duplos, and tool duplos. Every
 * member except the three Invalidate methods is asynchronous, cancellable, and wraps its value in
 * ErrorOr. Location updates and deletes, and job and tool duplo deletes, return the ErrorOr
 * Updated and Deleted markers, while job and tool duplo updates return Success. The filtered list
 * calls for jobs, location place duplos and tool duplos take a required request object before the
 * optional OData options.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Process;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IProcessApi
{
    /// <summary>
    /// Each of the three Invalidate methods is void with no arguments, so none can target a single
    /// record or report failure.
    /// </summary>
    void InvalidateLocationsCache();


    void InvalidateJobsCache();

    void InvalidateToolDuplosCache();

    #region Locations

    Task<ErrorOr<ODataResponse<Location>>> GetLocationsAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Location>> GetLocationAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The new location id is int? and may be null even when the result is not an error.
    /// </summary>
    Task<ErrorOr<int?>> CreateLocationAsync(LocationRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns Updated rather than Success, so code that matches on the value type must treat this
    /// differently from the logistics update calls.
    /// </summary>
    Task<ErrorOr<Updated>> UpdateLocationAsync(int id, LocationRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteLocationAsync(int id, CancellationToken cancellationToken = default);
    /// <summary>
    /// The image is read back as a string, while UpdateLocationImageAsync writes raw bytes, so
    /// reads and writes use different representations.
    /// </summary>
    Task<ErrorOr<string>> GetLocationImageAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateLocationImageAsync(int id, byte[] data,
        CancellationToken cancellationToken = default);

    #endregion

    #region Location Type

    Task<ErrorOr<ODataResponse<LocationType>>> GetLocationTypesAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// By-id overload of GetLocationTypesAsync; the int first argument separates it from the list
    /// form, and the same pattern holds for location places.
    /// </summary>
    Task<ErrorOr<LocationType>> GetLocationTypesAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    #endregion

    #region Location Place

    Task<ErrorOr<ODataResponse<LocationPlace>>> GetLocationPlacesAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LocationPlace>> GetLocationPlacesAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    #endregion

    #region Jobs

    Task<ErrorOr<ODataResponse<JobMaster>>> GetJobMastersAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<JobMaster>> GetJobMastersAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike most list calls, this one requires a JobsRequest filter before the optional OData
    /// options.
    /// </summary>
    Task<ErrorOr<ODataResponse<Job>>> GetJobsAsync(JobsRequest jobsRequest, ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The single-job overload takes only an id and query options, with no JobsRequest.
    /// </summary>
    Task<ErrorOr<Job>> GetJobsAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);


    Task<ErrorOr<ODataResponse<JobStep>>> GetJobStepsAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<JobStep>> GetJobStepsAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResponse<JobStatus>>> GetJobStatusAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<JobStatus>> GetJobStatusAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Job updates return Success, not Updated, unlike UpdateLocationAsync.
    /// </summary>
    Task<ErrorOr<Success>> UpdateJobAsync(int id, JobUpdateRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteJobAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the job id and the caller's current step, and returns a plain int rather than int?, so
    /// a successful result always carries a number.
    /// </summary>
    Task<ErrorOr<int>> GotoNextStepAsync(int id, int currentStep, CancellationToken cancellationToken = default);

    #endregion

    #region Location Place Duplo

    /// <summary>
    /// The LocationPlaceDuploRequest filter is required, and there is no by-id overload for this
    /// entity.
    /// </summary>
    Task<ErrorOr<ODataResponse<LocationPlaceDuplo>>> GetLocationPlaceDuplosAsync(
        LocationPlaceDuploRequest locationPlaceDuploRequest,
        ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    #endregion

    #region Tool Duplo

    Task<ErrorOr<ODataResponse<ToolDuplo>>> GetToolDuplosAsync(ToolDuploRequest toolDuploRequest,
        ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<ToolDuplo>> GetToolDuplosAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Uniqueness is reported as Success or errors rather than a bool, so a text id that is not
    /// unique can only show up as an error in the result.
    /// </summary>
    Task<ErrorOr<Success>> IsToolDuploTextIdUniqueAsync(ToolDuploValidationRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Create and update share CreateOrUpdateToolDuploRequest; create returns an int? id and update
    /// returns Success.
    /// </summary>
    Task<ErrorOr<int?>> CreateToolDuploAsync(CreateOrUpdateToolDuploRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateToolDuploAsync(int id, CreateOrUpdateToolDuploRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteToolDuploAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// A transfer is a single call taking one ToolDuploTransferRequest and returning only Success
    /// or errors.
    /// </summary>
    Task<ErrorOr<Success>> TransferDuploAsync(ToolDuploTransferRequest request,
        CancellationToken cancellationToken = default);

    #endregion
}
