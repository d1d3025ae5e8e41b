/*
 * Exposes the CNC part of the remote API: machines, classifications, folders, files, folder-object
 * files, file-type images, ports, and the import, export and special-function triggers. Each
 * method composes a URL from a controller name, path segments, OData options and query parameters,
 * then delegates to the inherited IApiHttpService. Many reads also append a cache query parameter
 * whose value comes from GetCacheEntry for the single static CncCacheId. InvalidateCncCache passes
 * that same id to InvalidateCacheEntry, and no write method here calls it. The two image methods
 * are the only ones that convert a response, turning the returned stream into a Base64 string.
 */
using ErrorOr;

using Microsoft.JSInterop;


using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Cnc;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Dtos.Cnc;

using static Flurl.Url;
using static LanriNor.Mobile.Client.Infrastructure.Extensions.CncApiExtensions;
using static LanriNor.Mobile.Client.Infrastructure.Extensions.UriExtensions;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

internal class CncApi : RemoteApiBase, ICncApi
{
	#region Constructors

	public CncApi(IApiHttpService apiHttpService) : base(apiHttpService)
	{
	}
	#endregion

	/// <summary>
	/// Controller names, used as the first part after GetUrl. The Segment constants below appear
	/// only as nested path parts.
	/// </summary>
	private const string NcMachinesControllerName = "NCMachines";
	private const string NcClassificationsControllerName = "NCClassifications";
	private const string NcFoldersControllerName = "NCFolders";
	private const string NcFilesControllerName = "NCFiles";
	private const string NcFolderObjectsFilesControllerName = "NCFolderObjectFiles";
	private const string NcFileTypeControllerName = "NCFileType";

	private const string NCFileSegment = "NCFile";
	private const string NCPortsSegment = "NCPorts";
	private const string HtmlSegment = "html";
	private const string ImageSegment = "image";


	/// <summary>
	/// Static, so every CncApi instance reads and invalidates the same entry id. It is the only key
	/// passed to GetCacheEntry and InvalidateCacheEntry in this class.
	/// </summary>
	private static string CncCacheId = "CncApi_CacheId";

	public void InvalidateCncCache()
	{
		// This covers every method below that appends GetCacheEntry(CncCacheId). Writes such as
		// UpdateNCFolderAsync or DeleteNCFileAsync do not call it themselves, so callers decide
		// when to invalidate.
		InvalidateCacheEntry(CncCacheId);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<Ncmachine>>> GetNCMachinesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		// The cache value goes out as one more query parameter after the OData options.
		return await ApiHttpService.GetAsync<ODataResponse<Ncmachine>>(GetUrl(NcMachinesControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Ncmachine?>> GetNCMachineAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<Ncmachine?>(GetUrl(NcMachinesControllerName).AppendPathSegment(id).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	#region NCClassification
	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<NcfolderStati>>> GetNCClassificationsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<ODataResponse<NcfolderStati>>(GetUrl(NcClassificationsControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<NcfolderStati?>> GetNCClassificationsAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<NcfolderStati?>(GetUrl(NcClassificationsControllerName).AppendPathSegment($"{id}").AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}
	#endregion

	#region NCFolder

	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<Ncfolder>>> GetNCFoldersAsync(ODataRequest? request = null, NcFolderRequest? folderRequest = null, CancellationToken cancellationToken = default)
	{
		// folderRequest adds folder-specific query text through AppendNCFolderUriString after the
		// OData options. Both request objects are optional, and null values are handed to the
		// extensions as they are.
		return await ApiHttpService.GetAsync<ODataResponse<Ncfolder>>(GetUrl(NcFoldersControllerName).AddOData(request).AppendNCFolderUriString(folderRequest).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Ncfolder?>> GetNCFoldersAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<Ncfolder?>(GetUrl(NcFoldersControllerName).AppendPathSegment($"{id}").AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<string>> GetNCFolderImageAsync(int id, int? width, int? height, CancellationToken cancellationToken = default)
	{
		// Stream includes Bitmap!, & Icon von IO.Stream
		var result = await ApiHttpService.GetAsync<Stream>(GetUrl(NcFoldersControllerName).AppendPathSegment(id).AppendPathSegment(ImageSegment).AppendNCFolderImageUriString(width, height).ToUri(), cancellationToken);

		// The image endpoint is read as a raw Stream, and unlike the other folder reads no cache
		// parameter is added.
		if (result.IsError)
		{
			// ErrorOr converts the error list implicitly into ErrorOr<string>, so the caller sees
			// the errors the HTTP call produced.
			return result.Errors;
		}

		// The cast requires the service to return a MemoryStream; any other Stream type throws
		// InvalidCastException here. The using declaration disposes the stream when the method
		// returns.
		using var memoryStream = (MemoryStream)result.Value;
		// ToArray copies the whole buffer regardless of Position, and Base64 grows it by a third:
		// a 3000-byte bitmap becomes a 4000-character string.
		return Convert.ToBase64String(memoryStream.ToArray());
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<string>> GetNCFileTypeImageAsync(int id, int? width, int? height, CancellationToken cancellationToken = default)
	{
		// Stream includes Bitmap!, & Icon von IO.Stream
		var result = await ApiHttpService.GetAsync<Stream>(GetUrl(NcFileTypeControllerName).AppendPathSegment(id).AppendPathSegment(ImageSegment).AppendNCFolderImageUriString(width, height).ToUri(), cancellationToken);

		// Same flow as GetNCFolderImageAsync, but for a file type id. It reuses the folder image
		// extension to add width and height.
		if (result.IsError)
		{
			return result.Errors;
		}

		using var memoryStream = (MemoryStream)result.Value;
		return Convert.ToBase64String(memoryStream.ToArray());
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> UpdateNCFolderAsync(int id, NcFolderUpdateRequest request, CancellationToken cancellationToken = default)
	{
		// Sends a PUT to the folder URL plus the id; the cache entry is left as it is.
		return await ApiHttpService.PutAsync<NcFolderUpdateRequest, Success>(GetUrl(NcFoldersControllerName).AppendPathSegment(id).ToUri(), request, cancellationToken);
	}
	#endregion

	#region NCFoldersObjectsFile
	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<NcfoldersObjectsFile>>> GetNCFolderObjectFilesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<ODataResponse<NcfoldersObjectsFile>>(GetUrl(NcFolderObjectsFilesControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}
	#endregion

	#region NCFile

	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<NcobjectsFile>>> GetNCFilesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<ODataResponse<NcobjectsFile>>(GetUrl(NcFilesControllerName).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<NcobjectsFile?>> GetNCFileAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<NcobjectsFile?>(GetUrl(NcFilesControllerName).AppendPathSegment(id.ToString()).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> UpdateNCFileAsync(int id, NcFileUpdateRequest request, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.PutAsync<NcFileUpdateRequest, Success>(GetUrl(NcFilesControllerName).AppendPathSegment(id).ToUri(), request, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> UpdateNCFileHtmlAsync(int id, string? payload, string? name = null, CancellationToken cancellationToken = default)
	{
		// Here html comes before the id: id 12 and name "a" give .../html/12 with a name query
		// parameter. In UploadNCFileHtmlAsync, html instead follows the folder number and NCFile.
		// payload is the body and may be null.
		return await ApiHttpService.PutAsync<string, Success>(GetUrl(NcFilesControllerName).AppendPathSegment(HtmlSegment).AppendPathSegment(id).AppendQueryParam("name", name).ToUri(), payload, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Stream>> GetNCFileContentAsync(int id, bool? isForDownload, CancellationToken cancellationToken = default)
	{
		// The content stream is returned as received and never disposed here, so the caller must
		// dispose it. isForDownload goes out as a query parameter next to the cache parameter.
		return await ApiHttpService.GetAsync<Stream>(GetUrl(NcFilesControllerName).AppendPathSegment(id).AppendPathSegment("Content").AppendQueryParam("isForDownload", isForDownload).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteNCFileAsync(int id, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.DeleteAsync<Deleted>(GetUrl(NcFilesControllerName).AppendPathSegment(id).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> UploadNCFileAsync(int ncFolderNr, string fileNameWithExtension, byte[] fileContent, CancellationToken cancellationToken = default)
	{
		// The target folder and file name both go into the path: folder 5 and "part.nc" give
		// .../5/NCFile/part.nc. The raw bytes form the body.
		return await ApiHttpService.PostAsync<byte[], Created>(GetUrl(NcFoldersControllerName).AppendPathSegment(ncFolderNr).AppendPathSegment(NCFileSegment).AppendPathSegment(fileNameWithExtension).ToUri(), fileContent, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> UploadNCFileHtmlAsync(int ncFolderNr, string fileNameWithExtension, string fileContent, CancellationToken cancellationToken = default)
	{
		// Same route as UploadNCFileAsync with an extra html segment before the file name, and the
		// content sent as a string.
		return await ApiHttpService.PostAsync<string, Created>(GetUrl(NcFoldersControllerName).AppendPathSegment(ncFolderNr).AppendPathSegment(NCFileSegment).AppendPathSegment(HtmlSegment).AppendPathSegment(fileNameWithExtension).ToUri(), fileContent, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> CopyNCFileAsync(int ncFolderNr, int ncFileNr, CancellationToken cancellationToken = default)
	{
		// Both numbers go into the path, so the body is null: folder 5 and file 9 give
		// .../5/CopyFrom/NCFile/9 under the folders controller.
		return await ApiHttpService.PostAsync<object, Success>(GetUrl(NcFoldersControllerName).AppendPathSegment(ncFolderNr).AppendPathSegment("CopyFrom").AppendPathSegment(NCFileSegment).AppendPathSegment(ncFileNr).ToUri(), null, cancellationToken);
	}
	#endregion

	#region NCFile Interface

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> RunCNCImportInterfaceAsync(int fileNr, int portNr, CancellationToken cancellationToken = default)
	{
		// Both numbers go into the path: file 9 and port 2 give .../9/NCPorts/2/Import. Only
		// Success or errors come back.
		return await ApiHttpService.PostAsync<object, Success>(GetUrl(NcFilesControllerName).AppendPathSegment(fileNr).AppendPathSegment(NCPortsSegment).AppendPathSegment(portNr).AppendPathSegment("Import").ToUri(), null, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> RunCNCExportInterfaceAsync(int fileNr, int portNr, CancellationToken cancellationToken = default)
	{
		// Same route as the import call; only the last segment differs.
		return await ApiHttpService.PostAsync<object, Success>(GetUrl(NcFilesControllerName).AppendPathSegment(fileNr).AppendPathSegment(NCPortsSegment).AppendPathSegment(portNr).AppendPathSegment("Export").ToUri(), null, cancellationToken);
	}
	#endregion

	#region SpecialCNCFunction

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> RunSpecialFunctionAsync(int ncFolderNr, IJSRuntime jsRuntime, CancellationToken cancellationToken = default)
	{
		// Unlike the other calls, the response is passed to
		// DownloadContentAsStreamByWebBrowserAsync together with jsRuntime rather than returned.
		// The ErrorOr result therefore carries only Success or errors.
		return await ApiHttpService.DownloadContentAsStreamByWebBrowserAsync(GetUrl(NcFoldersControllerName).AppendPathSegment(ncFolderNr).AppendPathSegment("SpecialFunction").ToUri(), null, jsRuntime, cancellationToken);
	}
	#endregion

	#region NCPort
	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<Ncport>>> GetNCPortsAsync(int ncFolderNr, int ncFileNr, ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		// AppendPathSegments adds all four parts in order: folder 5 and file 9 give
		// .../5/NCFile/9/NCPorts under the folders controller, not under NCFiles.
		return await ApiHttpService.GetAsync<ODataResponse<Ncport>>(GetUrl(NcFoldersControllerName).AppendPathSegments(ncFolderNr, NCFileSegment, ncFileNr, NCPortsSegment).AddOData(request).AppendQueryParam(CacheQueryParamName, GetCacheEntry(CncCacheId)).ToUri(), cancellationToken);
	}
	#endregion
}
