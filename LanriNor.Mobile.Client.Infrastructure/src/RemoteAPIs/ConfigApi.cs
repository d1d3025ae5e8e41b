/*
 * Reads, writes, lists and deletes configuration entries through the remote Config controller.
 * Shared entries sit under a Share segment and per-user entries under a Me segment. The two
 * single-entry reads fetch the body as a string and turn it into the requested type with the
 * injected IJsonSerialization, passing HTTP errors through unchanged. Every other method returns
 * the IApiHttpService result directly.
 */
using ErrorOr;

using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Serialization;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

using static Flurl.Url;
using static LanriNor.Mobile.Client.Infrastructure.Extensions.UriExtensions;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

internal class ConfigApi : RemoteApiBase, IConfigApi
{
	/// <summary>
	/// Used only by the two typed getters, to turn the returned string into TResult.
	/// </summary>
	private readonly IJsonSerialization _jsonSerialization;

	#region Constructors
	public ConfigApi(IApiHttpService apiHttpService, IJsonSerialization jsonSerialization) : base(apiHttpService)
	{
		_jsonSerialization = jsonSerialization;
	}
	#endregion

	private const string ControllerName = "Config";

	private const string ShareSegments = "Share";
	private const string MeSegments = "Me";

	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<UserData>>> GetAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<ODataResponse<UserData>>(GetUrl(ControllerName).AddOData(request).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<TResult?>> GetSystemConfigAsync<TResult>(string key, CancellationToken cancellationToken = default)
	{
		// key becomes its own segment after Share: key "layout" gives .../Share/layout.
		var result = await ApiHttpService.GetAsync<string>(GetUrl(ControllerName).AppendPathSegments(ShareSegments, key).ToUri(), cancellationToken);

		if (result.IsError)
		{
			// Errors skip deserialization and convert implicitly into ErrorOr<TResult?>.
			return result.Errors;
		}

		// Whatever Deserialize returns, including null, becomes the success value.
		return _jsonSerialization.Deserialize<TResult>(result.Value);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<TResult?>> GetUserConfigAsync<TResult>(string key, CancellationToken cancellationToken = default)
	{
		// Same flow as GetSystemConfigAsync, but the Me segment selects the per-user entry.
		var result = await ApiHttpService.GetAsync<string>(GetUrl(ControllerName).AppendPathSegments(MeSegments, key).ToUri(), cancellationToken);

		if (result.IsError)
		{
			return result.Errors;
		}

		return _jsonSerialization.Deserialize<TResult>(result.Value);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> SaveSystemConfigAsync(string key, CreateUpdateConfigRequest request, CancellationToken cancellationToken = default)
	{
		// Saving uses POST for both create and update, with the key in the path and the value in
		// request.
		return await ApiHttpService.PostAsync<CreateUpdateConfigRequest, Success>(GetUrl(ControllerName).AppendPathSegments(ShareSegments, key).ToUri(), request, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> SaveUserConfigAsync(string key, CreateUpdateConfigRequest request, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.PostAsync<CreateUpdateConfigRequest, Success>(GetUrl(ControllerName).AppendPathSegments(MeSegments, key).ToUri(), request, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> DeleteConfigAsync(int id, CancellationToken cancellationToken = default)
	{
		// Deletes by numeric id, so id 8 gives the Config URL plus /8. The string overload below
		// uses the key followed by bykey, as in .../layout/bykey, which keeps the two routes
		// apart.
		return await ApiHttpService.DeleteAsync<Success>(GetUrl(ControllerName).AppendPathSegments(id.ToString()).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Success>> DeleteConfigAsync(string key, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.DeleteAsync<Success>(GetUrl(ControllerName).AppendPathSegments(key, "bykey").ToUri(), cancellationToken);
	}
}
