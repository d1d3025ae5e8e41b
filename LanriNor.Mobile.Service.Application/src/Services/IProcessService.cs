using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Provides management for process feature.
/// </summary>
public interface IProcessService
{
    #region Location Placements

    /// <summary>
    /// Retrieves a list of locations after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetLocationsAsync(ODataQueryOptions<Location> options);

    /// <summary>
    /// Retrieves a location.
    /// </summary>
    /// <param name="id">The location id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the requested entity.</returns>
    Task<ErrorOr<Location>> GetLocationAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves a location image.
    /// </summary>
    /// <param name="id">The location id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the image content.</returns>
    Task<ErrorOr<byte[]>> GetLocationImageAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates a location image.
    /// </summary>
    /// <param name="id">The location id.</param>
    /// <param name="data">The image content.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateLocationImageAsync(int id, byte[] data, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates a location.
    /// </summary>
    /// <param name="location">The location model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the nr. of the created location.</returns>
    Task<ErrorOr<int?>> CreateLocationAsync(LocationDto location, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates a location.
    /// </summary>
    /// <param name="location">The location model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateLocationAsync(LocationDto location, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes a location.
    /// </summary>
    /// <param name="id">The location id</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Deleted" /> or an error while deleting a checked out location.</returns>
    Task<ErrorOr<Deleted>> DeleteLocationAsync(int id, CancellationToken cancellationToken = default);

    #endregion Location Placements

    #region LocationTypes

    /// <summary>
    /// Retrieves a list of locationtypes after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetLocationTypesAsync(ODataQueryOptions<LocationType> options);

    /// <summary>
    /// Retrieves a locationtype.
    /// </summary>
    /// <param name="id">The locationtype id.</param>
    /// <returns>An <see cref="IQueryable{LocationType}"/>.</returns>
    IQueryable<LocationType> GetLocationType(int id);

    #endregion LocationTypes

    #region LocationPlace

    /// <summary>
    /// Retrieves a list of locationplaces after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetLocationPlacesAsync(ODataQueryOptions<LocationPlace> options);

    /// <summary>
    /// Retrieves a locationplace.
    /// </summary>
    /// <param name="id">The locationplace id.</param>
    /// <returns>An <see cref="IQueryable{LocationPlace}"/>.</returns>
    IQueryable<LocationPlace> GetLocationPlace(int id);

    #endregion LocationPlace

    #region JobMasters

    /// <summary>
    /// Retrieves a list of job master entities after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetJobMastersAsync(ODataQueryOptions<JobMaster> options);

    /// <summary>
    /// Retrieves a job master entity by id.
    /// </summary>
    /// <param name="id">The job master entity id.</param>
    /// <returns>An <see cref="IQueryable{JobMaster}"/>.</returns>
    IQueryable<JobMaster> GetJobMaster(int id);

    #endregion JobMasters

    #region Jobs

    /// <summary>
    /// Retrieves a list of job entities after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <param name="jobsRequest">The jobs set request.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetJobsAsync(ODataQueryOptions<Job> options, JobDto jobsRequest);

    /// <summary>
    /// Retrieves a job entity by id.
    /// </summary>
    /// <param name="id">The job entity id.</param>
    /// <returns>An <see cref="IQueryable{Job}"/>.</returns>
    IQueryable<Job> GetJob(int id);

    /// <summary>
    /// Updates a <see cref="Job"/>.
    /// </summary>
    /// <param name="id">The job id.</param>
    /// <param name="request">The update data to apply.</param>
    /// <param name="userName">The user who performs the update operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateJobAsync(int id, JobUpdateRequest request, string userName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes a <see cref="Job"/>.
    /// </summary>
    /// <param name="id">The job id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Deleted"/> or an error.</returns>
    Task<ErrorOr<Deleted>> DeleteJobAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Sets a <see cref="Job"/>  next step.
    /// </summary>
    /// <param name="id">The job id.</param>
    /// <param name="currentStep">The current step.</param>
    /// <param name="userName">The user who performs the next step operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains result or an error.</returns>
    Task<ErrorOr<int>> GotoNextStepAsync(int id, int currentStep, string userName, CancellationToken cancellationToken = default);

    #endregion Jobs

    #region JobSteps

    /// <summary>
    /// Retrieves a list of jobsteps after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetJobStepsAsync(ODataQueryOptions<JobStep> options);

    /// <summary>
    /// Retrieves a jobsteps.
    /// </summary>
    /// <param name="id">The jobsteps id.</param>
    /// <returns>An <see cref="IQueryable{JobStep}"/>.</returns>
    IQueryable<JobStep> GetJobStep(int id);

    #endregion JobSteps

    #region JobStatus

    /// <summary>
    /// Retrieves a list of jobstatus after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetJobStatusAsync(ODataQueryOptions<JobStatus> options);

    /// <summary>
    /// Retrieves a jobstatus.
    /// </summary>
    /// <param name="id">The jobstatus id.</param>
    /// <returns>An <see cref="IQueryable{JobStatus}"/>.</returns>
    IQueryable<JobStatus> GetJobStatus(int id);

    #endregion JobStatus

    #region Duplos

    /// <summary>
    /// Retrieves a list of tooldulpos after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <param name="request">The request. It can filter for partNr, articleNr or locationType.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetToolDuplosAsync(ODataQueryOptions<ToolDuplo> options, ToolDuploDto request);

    /// <summary>
    /// Retrieves a list of location place duplos after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">OData query options (filtering, paging, sorting).</param>
    /// <param name="request">Filtering parameters such as location type, locationPlace or status.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetLocationPlaceDuplosAsync(ODataQueryOptions<LocationPlaceDuplo> options, LocationPlaceDuploRequest request);


    /// <summary>
    /// Retrieves a tooldulpo.
    /// </summary>
    /// <param name="id">The tooldulpo id.</param>
    /// <returns>An <see cref="IQueryable{ToolDuplo}"/>.</returns>
    IQueryable<ToolDuplo> GetToolDuplo(int id);

    /// <summary>
    /// Checks for duplicate tooldulpo id.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>An error if the directus tooldulpo id is not unique otherwise success.</returns>
    Task<ErrorOr<Success>> IsToolDuploTextIdUniqueAsync(ToolDuploValidationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates a tooldulpo.
    /// </summary>
    /// <param name="request">The tooldulpo.</param>
    /// <param name="userName">The user who performs the insert operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the nr. of the created tooldulpo.</returns>
    Task<ErrorOr<int?>> CreateToolDuploAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates a tooldulpo.
    /// </summary>
    /// <param name="request">The tooldulpo.</param>
    /// <param name="userName">The user who performs the update operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> UpdateToolDuploAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes a tooldulpo.
    /// </summary>
    /// <param name="id">The tooldulpo id.</param>
    /// <param name="userName">The user who performs the delete operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Deleted"/> or an error.</returns>
    Task<ErrorOr<Deleted>> DeleteToolDuploAsync(int id, string userName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Transfers a tooldulpo to another place type or to pool.
    /// </summary>
    /// <param name="request">The transfer request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Success>> TransferDuploAsync(ToolDuploTransferDto request, CancellationToken cancellationToken = default);

    #endregion Duplos
}
