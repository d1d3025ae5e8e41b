using ErrorOr;
using System.Collections.Generic;
using System.Threading;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

/// <summary>
/// Definiert die Schnittstelle für die API-Kommunikation mit dem LanriNor-Core-Server.
/// </summary>
public interface IWtCoreApi
{
   /// <summary>
   /// Invalidates the RCState cache
   /// </summary>
   void InvalidateRCStateCache();

   /// <summary>
   /// Invalidates the sites cache
   /// </summary>
   void InvalidateSitesCache();

   /// <summary>
   /// Invalidiert den Machine Cache.
   /// </summary>
   void InvalidateMachinesCache();

   /// <summary>
   /// Invalidates the datapath cache
   /// </summary>
   void InvalidateDataPathCache();

   /// <summary>
   /// Asynchronously retrieves a collection of RCStates from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="ODataResponse{Rcstate}"/>.</returns>
   Task<ErrorOr<ODataResponse<Rcstate>>> GetRCStatesAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Asynchronously retrieves an RCState from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="Rcstate"/>.</returns>
   Task<ErrorOr<Rcstate>> GetRCStatesAsync(int id, ODataQueryRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Asynchronously retrieves a collection of Sites from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="ODataResponse{Site}"/>.</returns>
   Task<ErrorOr<ODataResponse<Site>>> GetSitesAsync(ODataRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Asynchronously retrieves a Site from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="Site"/>.</returns>
   Task<ErrorOr<Site>> GetSitesAsync(int id, ODataQueryRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// The result is a nullable int, so a success may carry no site number; check HasValue before
   /// using it.
   /// </summary>
   Task<ErrorOr<System.Nullable<int>>> CreateSiteAsync(Site site,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Returns a plain Success, unlike the Updated and Deleted results used in IToolsApi.
   /// </summary>
   Task<ErrorOr<Success>> UpdateSiteAsync(Site site,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// nr is the site number.
   /// </summary>
   Task<ErrorOr<Success>> DeleteSiteAsync(int nr,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Links one role to one site, identified by both numbers.
   /// </summary>
   Task<ErrorOr<Success>> CreateRoleSiteAsync(int siteNr, int roleNr,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Removes only the single role and site link named by the pair of numbers.
   /// </summary>
   Task<ErrorOr<Success>> DeleteRoleSiteAsync(int siteNr, int roleNr,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Asynchronously retrieves a collection of Machines from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="ODataResponse{Machine}"/>.</returns>
   Task<ErrorOr<ODataResponse<Machine>>> GetMachinesAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Asynchronously retrieves a Machine from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="Machine"/>.</returns>
   Task<ErrorOr<Machine>> GetMachinesAsync(int id, ODataQueryRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Asynchronously retrieves a collection of DataPaths from the Core infrastructure.
   /// </summary>
   /// <param name="request">The OData request object containing filters, sorting, and paging details.</param>
   /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
   /// <returns>A task that represents the asynchronous operation, containing an <see cref="ErrorOr{T}"/> with an <see cref="ODataResponse{DataPath}"/>.</returns>
   Task<ErrorOr<ODataResponse<DataPath>>> GetDataPathsAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Holt den Pfad der letzten gestarteten LanriNor-Version vom Server.
   /// </summary>
   Task<ErrorOr<string>> GetLastStartedLanriNor(
      CancellationToken cancellationToken = default);

   /// <summary>
   /// lanriNorVersion picks which file set is listed; the value returned by GetLastStartedLanriNor is
   /// one that fits here.
   /// </summary>
   Task<ErrorOr<List<string>>> GetPresettingFiles(string lanriNorVersion,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// presettingParameters, source and id go to the server as they are; nothing in this contract
   /// checks them.
   /// </summary>
   Task<ErrorOr<Success>> ExecutePresetting(string presettingParameters,
      string source, int id, CancellationToken cancellationToken = default);
}
