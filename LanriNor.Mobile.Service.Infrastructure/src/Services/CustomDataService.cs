/*
 * Serves custom data items through ICustomDataRepository. The filtered list is read via the base
 * class's GetOrCreateAsync, while create, update and delete run inside ExpireAsync, all with
 * CustomData as the entity type argument. GetById bypasses both and hands back the repository
 * query directly.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Services
{
    internal class CustomDataService : ServiceBase, ICustomDataService
    {
        private readonly ICustomDataRepository _customDataRepository;
        /// <summary>
        /// Key part for the custom data list; ConfigService passes the same CustomData type
        /// argument but uses its own key, GetUserDatas.
        /// </summary>
        private const string CACHE_KEY = "GetCustomDatas";

        public CustomDataService(ILogger<CustomDataService> logger, IMemoryCache cache, IHttpContextAccessor httpContextAccessor, IJsonSerialization jsonSerialization, ICustomDataRepository customDataRepository) : base(logger, cache, httpContextAccessor, jsonSerialization)
        {
            _customDataRepository = customDataRepository;
        }

        /// <summary>
        /// Interface to get customdata (odata)
        /// </summary>
        /// <param name="options"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr<ODataResult)
        public async Task<ErrorOr<ODataResult>> GetAsync(ODataQueryOptions<CustomData> options, CancellationToken cancellationToken = default)
        {
            // Unlike the folder read in CncService, no user id is passed, only the key and the
            // flag true; options reach just the factory, and cancellationToken is not used. The
            // synchronous repository result is converted with ToErrorOr and wrapped in a completed
            // task.
            ErrorOr<ODataResult> result = await GetOrCreateAsync<CustomData, ODataResult>(CACHE_KEY, () =>
            {
                return Task.FromResult(_customDataRepository.Get(options).ToErrorOr());
            },true);
            return result;
        }

        /// <summary>
        /// Interface to get a customdata item by its number
        /// </summary>
        /// <param name="nr"></param>
        /// <returns>IQueryable<CustomData)
        public IQueryable<CustomData> GetById(int nr)
        {
            // No caching and no ErrorOr wrapping: the IQueryable is returned for the caller to
            // compose further or enumerate.
            return _customDataRepository.GetById(nr);
        }

        /// <summary>
        /// Interface to create a customdata item
        /// </summary>
        /// <param name="customDataDto"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr<Created)
        public async Task<ErrorOr<Created>> CreateAsync(CustomDataDto customDataDto, CancellationToken cancellationToken = default)
        {
            // Runs the repository create inside ExpireAsync with the same CustomData type argument
            // that GetAsync reads under; the repository's ErrorOr is returned unchanged.
            ErrorOr<Created> result = await ExpireAsync<CustomData, Created>(() => { return _customDataRepository.CreateAsync(customDataDto, cancellationToken); });
            return result;
        }

        /// <summary>
        /// Interface to update a customdata item
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="customDataDto"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr<Updated)
        public async Task<ErrorOr<Updated>> UpdateAsync(int nr, CustomDataDto customDataDto, CancellationToken cancellationToken = default)
        {
            // Same ExpireAsync wrapping as create; nr and customDataDto are passed to the
            // repository as given.
            ErrorOr<Updated> result = await ExpireAsync<CustomData, Updated>(() => { return _customDataRepository.UpdateAsync(nr, customDataDto, cancellationToken); });
            return result;
        }

        /// <summary>
        /// Interface to delete a customdata item
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>ErrorOr<Deleted)
        public async Task<ErrorOr<Deleted>> DeleteAsync(int nr, CancellationToken cancellationToken = default)
        {
            // Deletion follows the same pattern, so all three writes share the CustomData type
            // argument with the list read.
            ErrorOr<Deleted> result = await ExpireAsync<CustomData, Deleted>(() => { return _customDataRepository.DeleteAsync(nr, cancellationToken); });
            return result;
        }

    }
}
