/*
 * Builds REST and OData URLs for remote resources, hands them to the HTTP service and returns each
 * result as ErrorOr. Reads of RC states, sites, machines and data paths append a cache query
 * parameter, whose value is the base class's cache entry for that resource type. The Invalidate
 * methods act on those same per-type ids. Site writes, role-site links and the LanriNor and
 * presetting calls send no cache parameter, and nothing in this class invalidates an entry after a
 * write.
 */
using ErrorOr;
using Flurl;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Client.Application.Http.OData;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
internal class WtCoreApi : RemoteApiBase, IWtCoreApi
{
    /// <summary>
    /// Each controller name becomes the first path segment after GetUrl; RolesSegment sits between
    /// a site number and a role number.
    /// </summary>
    private const string RCStatesControllerName = "RCStates";
    private const string SitesControllerName = "Sites";
    private const string MachinesControllerName = "Machines";
    private const string DataPathControllerName = "DataPath";
    private const string RolesSegment = "Roles";

    /// <summary>
    /// Each id is the class name plus a suffix, e.g. "WtCoreApi_RCStatesCacheId". Because there is
    /// one id per type, a type's list read and its single-item read share one entry.
    /// </summary>
    private static string RCStatesCacheId = $"{nameof(WtCoreApi)}_RCStatesCacheId";
    private static string SitesCacheId = $"{nameof(WtCoreApi)}_SitesCacheId";
    private static string MachinesCacheId = $"{nameof(WtCoreApi)}_MachinesCacheId";
    private static string DataPathCacheId = $"{nameof(WtCoreApi)}_DataPathCacheId";

    public WtCoreApi(IApiHttpService apiHttpService) : base(apiHttpService) { }

    /// <summary>
    /// Each Invalidate method passes only its own resource's id, so the other three entries are not
    /// touched.
    /// </summary>
    public void InvalidateRCStateCache()
    {
        InvalidateCacheEntry(RCStatesCacheId);
    }
    public void InvalidateSitesCache()
    {
        InvalidateCacheEntry(SitesCacheId);
    }
    public void InvalidateMachinesCache()
    {
        InvalidateCacheEntry(MachinesCacheId);
    }
    public void InvalidateDataPathCache()
    {
        InvalidateCacheEntry(DataPathCacheId);
    }

    public async Task<ErrorOr<ODataResponse<Rcstate>>> GetRCStatesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        // With NullValueHandling.Remove, a null cache entry omits the parameter instead of sending
        // it empty; the OData options are added before it.
        return await ApiHttpService.GetAsync<ODataResponse<Rcstate>>(GetUrl(RCStatesControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(RCStatesCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Rcstate>> GetRCStatesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
    {
        // The id is appended as a path segment before the OData options, giving RCStates/{id}
        // followed by the query. This overload takes an ODataQueryRequest rather than the list
        // overload's ODataRequest.
        return await ApiHttpService.GetAsync<Rcstate>(GetUrl(RCStatesControllerName).AppendPathSegment(id).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(RCStatesCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<ODataResponse<Site>>> GetSitesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<ODataResponse<Site>>(GetUrl(SitesControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(SitesCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Site>> GetSitesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<Site>(GetUrl(SitesControllerName).AppendPathSegment(id).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(SitesCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<int?>> CreateSiteAsync(Site site, CancellationToken cancellationToken = default)
    {
        // The site is posted to the collection URL, and the reply is read as a nullable int.
        return await ApiHttpService.PostAsync<Site, int?>(GetUrl(SitesControllerName).ToUri(), site, cancellationToken);
    }

    public async Task<ErrorOr<Success>> UpdateSiteAsync(Site site, CancellationToken cancellationToken = default)
    {
        // The target record comes from site.Nr, e.g. Nr 12 gives Sites/12.
        return await ApiHttpService.PutAsync<Site, Success>(GetUrl(SitesControllerName).AppendPathSegment(site.Nr).ToUri(), site, cancellationToken);
    }

    public async Task<ErrorOr<Success>> DeleteSiteAsync(int nr, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.DeleteAsync<Success>(GetUrl(SitesControllerName).AppendPathSegment(nr).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Success>> CreateRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken = default)
    {
        // The POST body is typed as object and sent as null, so the whole link lives in the path,
        // e.g. siteNr 4 and roleNr 7 give Sites/4/Roles/7.
        return await ApiHttpService.PostAsync<object, Success>(GetUrl(SitesControllerName).AppendPathSegment(siteNr).AppendPathSegment(RolesSegment).AppendPathSegment(roleNr).ToUri(), null, cancellationToken);
    }

    public async Task<ErrorOr<Success>> DeleteRoleSiteAsync(int siteNr, int roleNr, CancellationToken cancellationToken = default)
    {
        // This removes the link addressed by the same path shape that CreateRoleSiteAsync posts
        // to.
        return await ApiHttpService.DeleteAsync<Success>(GetUrl(SitesControllerName).AppendPathSegment(siteNr).AppendPathSegment(RolesSegment).AppendPathSegment(roleNr).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<ODataResponse<Machine>>> GetMachinesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<ODataResponse<Machine>>(GetUrl(MachinesControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(MachinesCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Machine>> GetMachinesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<Machine>(GetUrl(MachinesControllerName).AppendPathSegment(id).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(MachinesCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<ODataResponse<DataPath>>> GetDataPathsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<ODataResponse<DataPath>>(GetUrl(DataPathControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(DataPathCacheId), NullValueHandling.Remove).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<string>> GetLastStartedLanriNor(CancellationToken cancellationToken = default)
    {
        // The controller name is a literal here, no cache parameter is appended, and the reply is
        // read as a plain string.
        return await ApiHttpService.GetAsync<string>(GetUrl("LastStartedLanriNor").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<List<string>>> GetPresettingFiles(string lanriNorVersion, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<List<string>>(GetUrl("PresettingFiles").AppendPathSegment(lanriNorVersion).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Success>> ExecutePresetting(string presettingParameters, string source, int id, CancellationToken cancellationToken = default)
    {
        // nameof supplies the first segment, so renaming the method changes the URL. The three
        // arguments follow in order as ExecutePresetting/{presettingParameters}/{source}/{id},
        // sent as a GET.
        return await ApiHttpService.GetAsync<Success>(GetUrl(nameof(ExecutePresetting)).AppendPathSegments(presettingParameters, source, id).ToUri(), cancellationToken);
    }

}
