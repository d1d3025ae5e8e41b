/*
 * Serves the process API for locations, location types and places, job masters, jobs, job steps,
 * job statuses and tool duplos by passing each call to a repository through helpers inherited from
 * ServiceBase. OData list reads and the single-location read go through GetOrCreateAsync, with a
 * fixed string key and a factory that calls the repository when the helper invokes it. Writes go
 * through ExpireAsync, with the entity type as its first type argument. The other single-entity
 * lookups and the uniqueness check skip both helpers and return the repository's result as is.
 * Shared state is limited to the injected repositories and whatever the base class keeps.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

using LanriNor.Mobile.Service.Application.Dtos;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Services
{
    /// <summary>
    /// Each public method is a thin wrapper that picks a cache key or entity type and hands one
    /// repository call to a ServiceBase helper, adding no validation, mapping or error handling of
    /// its own.
    /// </summary>
    internal class ProcessServiceV1
        : ServiceBase, IProcessService
    {
        /// <summary>
        /// One repository per entity group, set once in the constructor and never reassigned.
        /// </summary>
        private readonly ILocationRepository _locationRepository;
        private readonly ILocationTypeRepository _locationTypeRepository;
        private readonly ILocationPlaceRepository _locationPlacesRepository;
        private readonly IJobMasterRepository _jobMasterRepository;
        private readonly IJobRepository _jobRepository;
        private readonly IJobStepRepository _jobStepRepository;
        private readonly IJobStatusRepository _jobStatusRepository;
        /// <summary>
        /// Backs both the tool duplo and the location place duplo queries, as well as the
        /// uniqueness check and the transfer.
        /// </summary>
        private readonly IToolDuploRepository _toolDuploRepository;

        /// <summary>
        /// Key strings handed to GetOrCreateAsync, one per list read; none of the methods folds
        /// OData options or request arguments into them.
        /// </summary>
        private const string CACHE_KEY_LOCATIONS = "Locations";
        private const string CACHE_KEY_LOCATION_TYPES = "LocationTypes";
        private const string CACHE_KEY_LOCATION_PLACES = "LocationPlaces";
        private const string CACHE_KEY_JOB_MASTERS = "JobMasters";
        private const string CACHE_KEY_JOBS = "Jobs";
        private const string CACHE_KEY_JOB_STEPS = "JobSteps";
        private const string CACHE_KEY_JOB_STATUSES = "JobStatuses";
        private const string CACHE_KEY_TOOL_DUPLOS = "ToolDuplos";
        /// <summary>
        /// Used only by GetLocationPlaceDuplosAsync.
        /// </summary>
        private const string CACHE_KEY_LOC_PLACE_DUPLOS = "LocationPlaceDuplos";

        /// <summary>
        /// Logger, cache, HTTP context accessor and JSON serialization go to ServiceBase, which
        /// hosts GetOrCreateAsync and ExpireAsync; the repositories stay in this class.
        /// </summary>
        public ProcessServiceV1(
            ILogger<ProcessServiceV1> logger,
            IMemoryCache cache,
            IHttpContextAccessor httpContextAccessor,
            IJsonSerialization jsonSerialization,
            ILocationRepository locationRepository,
            ILocationTypeRepository locationTypeRepository,
            ILocationPlaceRepository locationPlacesRepository,
            IJobMasterRepository jobMasterRepository,
            IJobRepository jobRepository,
            IJobStepRepository jobStepRepository,
            IJobStatusRepository jobStatusRepository,
            IToolDuploRepository toolDuploRepository)
                : base(logger, cache, httpContextAccessor, jsonSerialization)
        {
            _locationRepository = locationRepository;
            _locationTypeRepository = locationTypeRepository;
            _locationPlacesRepository = locationPlacesRepository;
            _jobMasterRepository = jobMasterRepository;
            _jobRepository = jobRepository;
            _jobStepRepository = jobStepRepository;
            _jobStatusRepository = jobStatusRepository;
            _toolDuploRepository = toolDuploRepository;
        }

        #region Locations

        public async Task<ErrorOr<ODataResult>> GetLocationsAsync(ODataQueryOptions<Location> options)
        {
            // The repository's list query is synchronous, so its outcome goes through ToErrorOr
            // and is wrapped in a completed Task to fit the helper's Task-returning factory; the
            // trailing true is a flag defined by ServiceBase.
            return await GetOrCreateAsync<Location, ODataResult>(CACHE_KEY_LOCATIONS, () =>
            {
                var result = _locationRepository.GetLocations(options).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public async Task<ErrorOr<Location>> GetLocationAsync(int id, CancellationToken cancellationToken = default)
        {
            // Uses the helper overload that also takes the id, unlike the list read; the factory
            // returns the repository's Task unchanged, and the cancellation token reaches only the
            // repository call.
            return await GetOrCreateAsync<Location, Location>(CACHE_KEY_LOCATIONS, id, () =>
            {
                return _locationRepository.GetLocationAsync(id, cancellationToken);
            });
        }

        public async Task<ErrorOr<int?>> CreateLocationAsync(LocationDto location, CancellationToken cancellationToken = default)
        {
            // Writes pass Location as the first type argument to ExpireAsync, the same entity type
            // the Location reads pass to GetOrCreateAsync; the int? result is whatever id the
            // repository returns.
            return await ExpireAsync<Location, int?>(() =>
            {
                return _locationRepository.CreateLocationAsync(location, cancellationToken);
            });
        }

        public async Task<ErrorOr<Success>> UpdateLocationAsync(LocationDto location, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<Location, Success>(() =>
            {
                return _locationRepository.UpdateLocationAsync(location, cancellationToken);
            });
        }

        public async Task<ErrorOr<Deleted>> DeleteLocationAsync(int id, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<Location, Deleted>(() =>
            {
                return _locationRepository.DeleteLocationAsync(id, cancellationToken);
            });
        }

        public async Task<ErrorOr<byte[]>> GetLocationImageAsync(int id, CancellationToken cancellationToken = default)
        {
            // Called with CACHE_KEY_LOCATIONS, no id argument and the true flag, the same call
            // shape as GetLocationsAsync rather than GetLocationAsync.
            return await GetOrCreateAsync<Location, byte[]>(CACHE_KEY_LOCATIONS, () =>
            {
                return _locationRepository.GetLocationImageAsync(id, cancellationToken);
            }, true);
        }

        public async Task<ErrorOr<Success>> UpdateLocationImageAsync(int id, byte[] data, CancellationToken cancellationToken = default)
        {
            // The image bytes go straight to the repository; this method neither copies nor checks
            // the length of data.
            return await ExpireAsync<Location, Success>(() =>
            {
                return _locationRepository.UpdateLocationImageAsync(id, data, cancellationToken);
            });
        }

        #endregion Locations

        #region Location Types

        public async Task<ErrorOr<ODataResult>> GetLocationTypesAsync(ODataQueryOptions<LocationType> options)
        {
            return await GetOrCreateAsync<LocationType, ODataResult>(CACHE_KEY_LOCATION_TYPES, () =>
            {
                var result = _locationTypeRepository.GetLocationTypes(options).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        /// <summary>
        /// Returns the repository's IQueryable unchanged, bypassing the cache helpers, so the
        /// caller decides how to filter and when to run it.
        /// </summary>
        public IQueryable<LocationType> GetLocationType(int id)
            => _locationTypeRepository.GetLocationType(id);

        #endregion Location Types

        #region Location Places

        public async Task<ErrorOr<ODataResult>> GetLocationPlacesAsync(ODataQueryOptions<LocationPlace> options)
        {
            return await GetOrCreateAsync<LocationPlace, ODataResult>(CACHE_KEY_LOCATION_PLACES, () =>
            {
                var result = _locationPlacesRepository.GetLocationPlaces(options).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public IQueryable<LocationPlace> GetLocationPlace(int id)
            => _locationPlacesRepository.GetLocationPlace(id);

        #endregion Location Places

        #region Job Masters

        public async Task<ErrorOr<ODataResult>> GetJobMastersAsync(ODataQueryOptions<JobMaster> options)
        {
            return await GetOrCreateAsync<JobMaster, ODataResult>(CACHE_KEY_JOB_MASTERS, () =>
            {
                var result = _jobMasterRepository.GetJobMasters(options).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public IQueryable<JobMaster> GetJobMaster(int id)
            => _jobMasterRepository.GetJobMaster(id);

        #endregion Job Masters

        #region Jobs

        /// <summary>
        /// jobsRequest goes to the repository together with the OData options, while the cache key
        /// stays CACHE_KEY_JOBS whatever the request holds.
        /// </summary>
        public async Task<ErrorOr<ODataResult>> GetJobsAsync(ODataQueryOptions<Job> options, JobDto jobsRequest)
        {
            return await GetOrCreateAsync<Job, ODataResult>(CACHE_KEY_JOBS, () =>
            {
                var result = _jobRepository.GetJobs(options, jobsRequest).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public IQueryable<Job> GetJob(int id)
            => _jobRepository.GetJob(id);

        /// <summary>
        /// userName is passed to the repository as is; this method does not check it.
        /// </summary>
        public async Task<ErrorOr<Success>> UpdateJobAsync(int id, JobUpdateRequest request, string userName, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<Job, Success>(() =>
            {
                return _jobRepository.UpdateJobAsync(id, request, userName, cancellationToken);
            });
        }

        public async Task<ErrorOr<Deleted>> DeleteJobAsync(int id, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<Job, Deleted>(() =>
            {
                return _jobRepository.DeleteJobAsync(id, cancellationToken);
            });
        }

        /// <summary>
        /// Forwards id, currentStep and userName; the returned int comes from the repository, and
        /// the call is grouped under Job for ExpireAsync like the other job writes.
        /// </summary>
        public async Task<ErrorOr<int>> GotoNextStepAsync(int id, int currentStep, string userName, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<Job, int>(() =>
            {
                return _jobRepository.GotoNextStepAsync(id, currentStep, userName, cancellationToken);
            });
        }

        #endregion Jobs

        #region Job Steps

        public async Task<ErrorOr<ODataResult>> GetJobStepsAsync(ODataQueryOptions<JobStep> options)
        {
            return await GetOrCreateAsync<JobStep, ODataResult>(CACHE_KEY_JOB_STEPS, () =>
            {
                var result = _jobStepRepository.GetJobSteps(options).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public IQueryable<JobStep> GetJobStep(int id)
            => _jobStepRepository.GetJobStep(id);

        #endregion Job Steps

        #region Job Statuses

        public async Task<ErrorOr<ODataResult>> GetJobStatusAsync(ODataQueryOptions<JobStatus> options)
        {
            return await GetOrCreateAsync<JobStatus, ODataResult>(CACHE_KEY_JOB_STATUSES, () =>
            {
                var result = _jobStatusRepository.GetJobStatus(options).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public IQueryable<JobStatus> GetJobStatus(int id)
            => _jobStatusRepository.GetJobStatus(id);

        #endregion Job Statuses

        #region Tool Duplo

        /// <summary>
        /// Served by the tool duplo repository but handed to the helper under the
        /// LocationPlaceDuplo type and its own key, with the request passed alongside the options.
        /// </summary>
        public async Task<ErrorOr<ODataResult>> GetLocationPlaceDuplosAsync(ODataQueryOptions<LocationPlaceDuplo> options, LocationPlaceDuploRequest request)
        {
            return await GetOrCreateAsync<LocationPlaceDuplo, ODataResult>(CACHE_KEY_LOC_PLACE_DUPLOS, () =>
            {
                var result = _toolDuploRepository.GetLocationPlaceDuplos(options, request).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public async Task<ErrorOr<ODataResult>> GetToolDuplosAsync(ODataQueryOptions<ToolDuplo> options, ToolDuploDto request)
        {
            return await GetOrCreateAsync<ToolDuplo, ODataResult>(CACHE_KEY_TOOL_DUPLOS, () =>
            {
                var result = _toolDuploRepository.GetToolDuplos(options, request).ToErrorOr();
                return Task.FromResult(result);
            }, true);
        }

        public IQueryable<ToolDuplo> GetToolDuplo(int id)
            => _toolDuploRepository.GetToolDuplo(id);

        /// <summary>
        /// Neither helper is involved, so this check goes through no cache step in this class; the
        /// repository's task is returned directly, without await.
        /// </summary>
        public Task<ErrorOr<Success>> IsToolDuploTextIdUniqueAsync(ToolDuploValidationRequest request, CancellationToken cancellationToken = default)
            => _toolDuploRepository.IsToolDuploTextIdUniqueAsync(request, cancellationToken);

        /// <summary>
        /// Creation runs under ExpireAsync for ToolDuplo; the int? result is the repository's value
        /// and may be null.
        /// </summary>
        public async Task<ErrorOr<int?>> CreateToolDuploAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<ToolDuplo, int?>(() =>
            {
                return _toolDuploRepository.CreateToolDuploAsync(request, userName, cancellationToken);
            });
        }

        public async Task<ErrorOr<Success>> UpdateToolDuploAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<ToolDuplo, Success>(() =>
            {
                return _toolDuploRepository.UpdateToolDuploAsync(request, userName, cancellationToken);
            });
        }

        /// <summary>
        /// Unlike DeleteLocationAsync and DeleteJobAsync, this delete also forwards userName to the
        /// repository.
        /// </summary>
        public async Task<ErrorOr<Deleted>> DeleteToolDuploAsync(int id, string userName, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<ToolDuplo, Deleted>(() =>
            {
                return _toolDuploRepository.DeleteToolDuploAsync(id, userName, cancellationToken);
            });
        }
        /// <summary>
        /// Only the request and the cancellation token reach the repository, and the call is
        /// grouped under ToolDuplo for ExpireAsync.
        /// </summary>
        public async Task<ErrorOr<Success>> TransferDuploAsync(ToolDuploTransferDto request, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<ToolDuplo, Success>(() =>
            {
                return _toolDuploRepository.TransferDuploAsync(request, cancellationToken);
            });
        }


        #endregion Tool Duplo
    }
}
