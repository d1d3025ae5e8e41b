/*
 * Wraps the process endpoints for locations, location types and places, job masters, jobs with
 * their steps and status, and tool duplos. Each call becomes a relative URL under the default v1
 * prefix and goes to the shared HTTP service, whose result is returned as is. Reads add any OData
 * options and then a cacheId query value from the base class's static table, so repeated reads
 * reuse one URL. Three entries group the reads: locations, jobs (including steps and status) and
 * tool duplos, while job master reads carry none. No write method here removes an entry, so a new
 * value appears only after the matching Invalidate method runs.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Process;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs
{
    /// <summary>
    /// API client for MES process operations (locations, jobs, tool duplos).
    /// </summary>
    internal class ProcessApi(IApiHttpService apiHttpService) : RemoteApiBase(apiHttpService), IProcessApi
    {
        /// <summary>
        /// Key for the cacheId shared by every location read, including types, places and the
        /// image. Creating, updating or deleting a location or its image leaves the entry in place,
        /// so these reads keep sending the same value until InvalidateLocationsCache removes it.
        /// The dictionary holding the entry is static and shared by every RemoteApiBase subclass,
        /// so the class-name prefix keeps this key apart from other classes' keys.
        /// </summary>
        private const string LocationsCacheId = "ProcessApi_LocationsCacheId";
        /// <summary>
        /// Key for the cacheId used by the job list and single-job reads, both job step reads and
        /// both JobStatus reads, even though JobStatus is a separate controller. UpdateJobAsync,
        /// DeleteJobAsync and GotoNextStepAsync do not remove it.
        /// </summary>
        private const string JobsCacheId = "ProcessApi_JobsCacheId";
        /// <summary>
        /// Key for the cacheId used by the place-duplo list and both tool duplo reads. The create,
        /// update, delete, transfer and validate calls leave it unchanged.
        /// </summary>
        private const string ToolDuplosCacheId = "ProcessApi_ToolDuplosCacheId";

        private const string LocationSegment = "Locations";
        /// <summary>
        /// Root for location routes. For example, GetLocationAsync(5) builds api/wt/v1/Locations/5,
        /// then any OData options, then cacheId. Types and places sit under Locations/Types and
        /// Locations/Places, so their id-based overloads request Locations/Types/5 and
        /// Locations/Places/5.
        /// </summary>
        private const string LocationControllerName = "Locations";
        /// <summary>
        /// Job master reads add only the id and OData options, with no cacheId, so their URL
        /// depends on the arguments alone.
        /// </summary>
        private const string JobMastersControllerName = "JobMasters";
        /// <summary>
        /// Root for job routes. Jobs and Jobs/{id} serve reads, updates and deletes, with the list
        /// read adding the JobsRequest query before the OData options. Jobs/Steps and
        /// Jobs/Steps/{id} serve steps. GotoNextStepAsync uses
        /// Jobs/{id}/Steps/NextStep?currentStep={n}: it PUTs a null body typed as object and
        /// returns the int the server sends back.
        /// </summary>
        private const string JobsControllerName = "Jobs";
        /// <summary>
        /// JobStatus reads use their own controller root but share the jobs cache entry, so
        /// InvalidateJobsCache also gives them a new URL.
        /// </summary>
        private const string JobStatusControllerName = "JobStatus";
        /// <summary>
        /// Root for duplo routes. Tools/Duplos and Tools/Duplos/{id} serve reads, creates, updates
        /// and deletes. Tools/Duplos/Validate takes the uniqueness POST and
        /// Tools/Duplos/Transformation the transfer PUT. Tools/Locations/Places/Duplos lists duplos
        /// by location place and writes its Locations segment as a literal. Both list reads add
        /// their request's query before the OData options and the cacheId.
        /// </summary>
        private const string ToolsControllerName = "Tools";
        /// <summary>
        /// Locations/{id}/Image serves both GetLocationImageAsync, which reads a stream and returns
        /// base64 text, and UpdateLocationImageAsync, which PUTs the raw byte array.
        /// </summary>
        private const string ImageSegment = "Image";
        /// <summary>
        /// Appears in every Tools/Duplos route and at the end of the place-duplo route.
        /// </summary>
        private const string DuplosSegment = "Duplos";
        /// <summary>
        /// Used both under Locations and under Tools/Locations, so Places appears in two different
        /// route trees.
        /// </summary>
        private const string PlacesSegment = "Places";

        /// <summary>
        /// Removing the key makes the next location read stamp a new entry with the current Unix
        /// time in milliseconds. Its URL then differs from earlier ones for every ProcessApi
        /// instance, since the table is static.
        /// </summary>
        public void InvalidateLocationsCache() => InvalidateCacheEntry(LocationsCacheId);

        /// <summary>
        /// Same effect for the job, job step and job status reads.
        /// </summary>
        public void InvalidateJobsCache() => InvalidateCacheEntry(JobsCacheId);

        /// <summary>
        /// Same effect for the place-duplo and tool duplo reads.
        /// </summary>
        public void InvalidateToolDuplosCache() => InvalidateCacheEntry(ToolDuplosCacheId);

        #region Location API

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<Location>>> GetLocationsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<Location>>(
                GetUrl(LocationControllerName)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Location?>> GetLocationAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<Location?>(
                GetUrl(LocationControllerName)
                    .AppendPathSegment(id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<int?>> CreateLocationAsync(LocationRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PostAsync<LocationRequest, int?>(
                GetUrl(LocationControllerName).ToUri(),
                request,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Updated>> UpdateLocationAsync(int id, LocationRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PutAsync<LocationRequest, Updated>(
                GetUrl(LocationControllerName)
                    .AppendPathSegment(id)
                    .ToUri(),
                request,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Deleted>> DeleteLocationAsync(int id, CancellationToken cancellationToken = default) =>
            await ApiHttpService.DeleteAsync<Deleted>(
                GetUrl(LocationControllerName)
                    .AppendPathSegment(id)
                    .ToUri(),
                cancellationToken);


        /// <inheritdoc />
        public async Task<ErrorOr<string>> GetLocationImageAsync(int id, CancellationToken cancellationToken = default)
        {
            // Requests Locations/{id}/Image with the shared locations cacheId. An image replaced
            // through UpdateLocationImageAsync is therefore requested at the same URL until
            // InvalidateLocationsCache runs.
            var getLocationImageResult = await ApiHttpService.GetAsync<Stream>(
                GetUrl(LocationControllerName)
                    .AppendPathSegments(id, ImageSegment)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                    .ToUri(),
                cancellationToken);

            // Checked before touching Value, so a failed request never reaches the cast below.
            if (getLocationImageResult.IsError)
            {
                // The error list converts implicitly to ErrorOr<string>, passing the service's
                // errors back unchanged.
                return getLocationImageResult.Errors;
            }

            // The cast requires the service to hand back a MemoryStream; any other Stream type
            // throws InvalidCastException here. The using declaration disposes the stream when the
            // method returns, after its bytes are copied.
            using var memoryStream = (MemoryStream)getLocationImageResult.Value;
            // ToArray copies the whole buffer whatever the stream's Position is. Base64 turns each
            // 3 bytes into 4 characters, rounded up with padding: a 6-byte image becomes 8
            // characters, 7 bytes become 12, and a zero-length stream gives a zero-length string.
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <inheritdoc />
        public async Task<ErrorOr<Success>> UpdateLocationImageAsync(int id, byte[] data, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PutAsync<byte[], Success>(
                GetUrl(LocationControllerName)
                    .AppendPathSegments(id, ImageSegment)
                    .ToUri(),
                data,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<LocationType>>> GetLocationTypesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<LocationType>>(
                GetUrl(LocationControllerName)
                   .AppendPathSegment("Types")
                   .AddOData(request)
                   .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                   .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<LocationType?>> GetLocationTypesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<LocationType?>(
                GetUrl(LocationControllerName)
                    .AppendPathSegments("Types", id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<LocationPlace>>> GetLocationPlacesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<LocationPlace>>(
                GetUrl(LocationControllerName)
                   .AppendPathSegment(PlacesSegment)
                   .AddOData(request)
                   .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                   .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<LocationPlace?>> GetLocationPlacesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<LocationPlace?>(
                GetUrl(LocationControllerName)
                    .AppendPathSegments(PlacesSegment, id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(LocationsCacheId))
                    .ToUri(),
                cancellationToken);

        #endregion

        #region JobMaster API

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<JobMaster>>> GetJobMastersAsync(ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<JobMaster>>(
                GetUrl(JobMastersControllerName)
                    .AddOData(request)
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<JobMaster?>> GetJobMastersAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<JobMaster?>(
                GetUrl(JobMastersControllerName)
                    .AppendPathSegment(id)
                    .AddOData(request)
                    .ToUri(),
                cancellationToken);

        #endregion

        #region Job API

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<Job>>> GetJobsAsync(JobsRequest jobsRequest, ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<Job>>(
                GetUrl(JobsControllerName)
                    .AppendJobsQueryUriString(jobsRequest)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(JobsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Job?>> GetJobsAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<Job?>(
                GetUrl(JobsControllerName)
                    .AppendPathSegment(id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(JobsCacheId))
                    .ToUri(),
                cancellationToken);


        /// <inheritdoc />
        public async Task<ErrorOr<Success>> UpdateJobAsync(int id, JobUpdateRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PutAsync<JobUpdateRequest, Success>(
                GetUrl(JobsControllerName)
                    .AppendPathSegment(id)
                    .ToUri(),
                request,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Deleted>> DeleteJobAsync(int id, CancellationToken cancellationToken = default) =>
            await ApiHttpService.DeleteAsync<Deleted>(
                GetUrl(JobsControllerName)
                    .AppendPathSegment(id)
                    .ToUri(),
                cancellationToken);


        /// <inheritdoc />
        public async Task<ErrorOr<int>> GotoNextStepAsync(int id, int currentStep, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PutAsync<object, int>(
                GetUrl(JobsControllerName)
                    .AppendPathSegment(id)
                    .AppendPathSegment("Steps")
                    .AppendPathSegment("NextStep")
                    .AppendQueryParam("currentStep", currentStep)
                    .ToUri(),
                default!,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<JobStep>>> GetJobStepsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<JobStep>>(
                GetUrl(JobsControllerName)
                    .AppendPathSegment("Steps")
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(JobsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<JobStep?>> GetJobStepsAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<JobStep?>(
                GetUrl(JobsControllerName)
                    .AppendPathSegment("Steps")
                    .AppendPathSegment(id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(JobsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<JobStatus>>> GetJobStatusAsync(ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<JobStatus>>(
                GetUrl(JobStatusControllerName)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(JobsCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<JobStatus?>> GetJobStatusAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<JobStatus?>(
                GetUrl(JobStatusControllerName)
                    .AppendPathSegment(id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(JobsCacheId))
                    .ToUri(),
                cancellationToken);

        #endregion

        #region Duplo API

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<LocationPlaceDuplo>>> GetLocationPlaceDuplosAsync(LocationPlaceDuploRequest locationPlaceDuploRequest, ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<LocationPlaceDuplo>>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments("Locations", PlacesSegment, DuplosSegment)
                    .AppendDuplosQueryUriString(locationPlaceDuploRequest)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolDuplosCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<ODataResponse<ToolDuplo>>> GetToolDuplosAsync(ToolDuploRequest toolDuploRequest, ODataRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ODataResponse<ToolDuplo>>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments(DuplosSegment)
                    .AppendDuplosQueryUriString(toolDuploRequest)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolDuplosCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<ToolDuplo?>> GetToolDuplosAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default) =>
            await ApiHttpService.GetAsync<ToolDuplo?>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments(DuplosSegment, id)
                    .AddOData(request)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolDuplosCacheId))
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Success>> IsToolDuploTextIdUniqueAsync(ToolDuploValidationRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PostAsync<ToolDuploValidationRequest, Success>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments(DuplosSegment, "Validate")
                    .ToUri(),
                request,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<int?>> CreateToolDuploAsync(CreateOrUpdateToolDuploRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PostAsync<CreateOrUpdateToolDuploRequest, int?>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegment(DuplosSegment)
                    .ToUri(),
                request,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Success>> UpdateToolDuploAsync(int id, CreateOrUpdateToolDuploRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PutAsync<CreateOrUpdateToolDuploRequest, Success>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments(DuplosSegment, id)
                    .ToUri(),
                request,
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Deleted>> DeleteToolDuploAsync(int id, CancellationToken cancellationToken = default) =>
            await ApiHttpService.DeleteAsync<Deleted>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments(DuplosSegment, id)
                    .ToUri(),
                cancellationToken);

        /// <inheritdoc />
        public async Task<ErrorOr<Success>> TransferDuploAsync(ToolDuploTransferRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PutAsync<ToolDuploTransferRequest, Success>(
                GetUrl(ToolsControllerName)
                    .AppendPathSegments(DuplosSegment, "Transformation")
                    .ToUri(),
                request,
                cancellationToken);

        #endregion
    }
}
