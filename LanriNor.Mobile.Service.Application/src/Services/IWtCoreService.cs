using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Defines an interface for accessing and managing RC state data, including retrieval with support for OData
/// query options.
/// </summary>
/// <remarks>This interface provides asynchronous methods for retrieving RC state entities with OData filtering,
/// sorting, and paging capabilities, as well as synchronous methods for querying the state collection using LINQ. Most
/// methods return results encapsulated in an ErrorOr type to provide consistent error handling.</remarks>
public interface IWtCoreService
{
    /// <summary>
    /// Retrieves a collection of RC state entities asynchronously, applying the specified OData query options.
    /// </summary>
    /// <remarks>Use this method to retrieve RC state entities with custom filtering, sorting, or paging as
    /// allowed by OData. The returned ODataResult contains the queried entities and relevant metadata such as total
    /// count or next link, depending on the query and requested features. If no entities match the query, the result
    /// will contain an empty collection.</remarks>
    /// <param name="options">The OData query options that control filtering, sorting, paging, and field selection for the returned RC
    /// state entities.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an ODataResult with the queried RC
    /// state entities and associated metadata, or an error if the operation fails.</returns>
    Task<ErrorOr<ODataResult>> GetRCStatesAsync(ODataQueryOptions<Rcstate> options);

    /// <summary>
    /// Retrieves the remote control state associated with the specified identifier.
    /// </summary>
    /// <remarks>If no state exists for the specified identifier, the returned queryable will be empty. This
    /// method does not modify the state; use dedicated update methods for state changes.</remarks>
    /// <param name="id">The unique identifier of the remote control state to retrieve.</param>
    /// <returns>An IQueryable containing the remote control state for the specified identifier. The queryable will be empty if
    /// no matching state is found.</returns>
    IQueryable<Rcstate> GetRCState(int id);

    /// <summary>
    /// Retrieves a collection of machines asynchronously based on the specified OData query options.
    /// </summary>
    /// <param name="options">The OData query options that define sorting, filtering, paging, and projection for the result.</param>
    /// <returns>A task that returns an OData result containing the requested machine data.</returns>
    Task<ErrorOr<ODataResult>> GetMachinesAsync(ODataQueryOptions<Machine> options);

    /// <summary>
    /// Retrieves a queryable collection of machines associated with the specified identifier.
    /// </summary>
    /// <remarks>If no machines are associated with the specified identifier, the returned queryable will be
    /// empty.</remarks>
    /// <param name="id">The unique identifier used to filter machines. Only machines with a matching identifier will be included in the
    /// result.</param>
    /// <returns>An IQueryable containing the machines that match the specified identifier. The queryable may be empty if no
    /// matching machines are found.</returns>
    IQueryable<Machine> GetMachine(int id);

    /// <summary>
    /// Asynchronously retrieves a collection of data paths that match the specified OData query options.
    /// </summary>
    /// <remarks>The returned ODataResult includes pagination and metadata information as determined by the
    /// query options. If no data paths match the query, the result will contain an empty collection. This method is
    /// typically used in OData-compliant APIs to support dynamic querying of data path resources.</remarks>
    /// <param name="options">The OData query options that specify filtering, sorting, paging, and field selection for the result set.</param>
    /// <returns>An ODataResult containing the retrieved data paths and associated metadata, based on the provided query
    /// options.</returns>
    Task<ErrorOr<ODataResult>> GetDataPathsAsync(ODataQueryOptions<DataPath> options);

    /// <summary>
    /// Retrieves the name and path of the most recently started LanriNor executable.
    /// </summary>
    /// <returns>An error if an exception occurs while retreiving the data.</returns>
    ErrorOr<string> GetLastStartedLanriNor();

    /// <summary>
    /// Retrieves a list of available presetting files for the specified LanriNor version.
    /// </summary>
    /// <param name="lanriNorVersion">The version of LanriNor.</param>
    /// <param name="cancellationToken">A cancellation token to observe while waiting for the task to complete.</param>
    /// <returns>An error if no files exist or could not be retreived if an error occurred.</returns>
    Task<ErrorOr<List<string>>> GetPresettingFilesAsync(string lanriNorVersion, CancellationToken cancellationToken = default);

    /// <summary>
    /// Executes the presetting asynchronously.
    /// </summary>
    /// <param name="presettingParameters">The presetting parameters.</param>
    /// <param name="source">The source. CWT, WRP etc.</param>
    /// <param name="id">The id of the source entity.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <returns>An error if the command could not be send.</returns>
    Task<ErrorOr<Success>> ExecutePresettingAsync(string presettingParameters, string source, int id, CancellationToken cancellationToken = default);
}
