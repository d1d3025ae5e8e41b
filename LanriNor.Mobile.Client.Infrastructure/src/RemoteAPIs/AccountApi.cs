/*
 * Wraps the account, role, user and right endpoints of the remote HTTP API as typed async calls.
 * Each method builds an address from a controller name, optional path segments and optional OData
 * options. It then hands that address to the IApiHttpService inherited through RemoteApiBase and
 * returns the ErrorOr result without inspecting it. The class keeps no state between calls beyond
 * the route constants, and no call depends on another having run first.
 */
using ErrorOr;

using LanriNor.Mobile.Client.Application.Dtos.Account;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Users;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using static Flurl.Url;
using static LanriNor.Mobile.Client.Infrastructure.Extensions.UriExtensions;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

internal class AccountApi : RemoteApiBase, IAccountApi
{
	/// <summary>
	/// Route names. UsersSegment and UsersControllerName share the text "Users" but serve different
	/// routes: the first is a nested segment under a role, the second the top-level users
	/// controller. RightsControllerName likewise serves both as a top-level controller and as a
	/// segment under a role.
	/// </summary>
	private const string AccountControllerName = "Account";
	private const string RolesControllerName = "Roles";
	private const string UsersSegment = "Users";
	private const string UsersControllerName = "Users";
	private const string RightsControllerName = "Rights";

	#region public Constructors

	public AccountApi(IApiHttpService apiHttpService) : base(apiHttpService)
	{
	}

	#endregion

	/// <inheritdoc/>
	public async Task<ErrorOr<AccountDto?>> GetAccountAsync(CancellationToken cancellationToken = default)
	{
		// Unlike the other methods, the address comes from GetUri rather than GetUrl(...).ToUri(),
		// and no OData options are attached. The nullable type allows a null account inside a
		// successful result.
		return await ApiHttpService.GetAsync<AccountDto?>(GetUri(AccountControllerName), cancellationToken);

	}

	#region Roles

	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<AppUserRole>>> GetRolesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<ODataResponse<AppUserRole>>(GetUrl(RolesControllerName).AddOData(request).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<AppUserRole?>> GetRoleAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		// The id becomes a path segment and the OData options become the query. For example, id 4
		// yields the Roles URL followed by /4 plus whatever AddOData appends for request.
		return await ApiHttpService.GetAsync<AppUserRole?>(GetUrl(RolesControllerName).AppendPathSegment(id).AddOData(request).ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> CreateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.PostAsync<AppUserRole, Created>(GetUrl(RolesControllerName).ToUri(), roleData, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Updated>> UpdateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default)
	{
		// No id goes into the path, so the role being updated is identified only by what roleData
		// carries; UpdateUserAsync follows the same pattern with userData.
		return await ApiHttpService.PutAsync<AppUserRole, Updated>(GetUrl(RolesControllerName).ToUri(), roleData, cancellationToken);
	}
	#endregion

	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteRoleAsync(int id, CancellationToken cancellationToken = default)
	{
		// The id is turned into text with ToString here, while other methods pass the int straight
		// to AppendPathSegment; for an id such as 12 both produce the same segment.
		return await ApiHttpService.DeleteAsync<Deleted>(GetUrl(RolesControllerName).AppendPathSegment(id.ToString()).ToUri(), cancellationToken);
	}

	#region Users
	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<AppUser>>> GetUsersAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.GetAsync<ODataResponse<AppUser>>(GetUrl(UsersControllerName).AddOData(request).ToUri(), cancellationToken);
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> CreateUserAsync(UserDto userData, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.PostAsync<UserDto, Created>(GetUrl(UsersControllerName).ToUri(), userData, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Updated>> UpdateUserAsync(UserDto userData, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.PutAsync<UserDto, Updated>(GetUrl(UsersControllerName).ToUri(), userData, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteUserAsync(int id, CancellationToken cancellationToken = default)
	{
		return await ApiHttpService.DeleteAsync<Deleted>(GetUrl(UsersControllerName).AppendPathSegment($"{id}").ToUri(), cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> CreateUserRoleLinkAsync(int roleId, int userId, CancellationToken cancellationToken = default)
	{
		// The link is identified entirely by the path: roleId 3 and userId 7 give the Roles URL
		// followed by /3/Users/7. The body is therefore null, and the object type argument only
		// fills PostAsync's body type.
		return await ApiHttpService.PostAsync<object, Created>(GetUrl(RolesControllerName).AppendPathSegment(roleId).AppendPathSegment(UsersSegment).AppendPathSegment(userId).ToUri(), null, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteUserRoleLinkAsync(int roleId, int userId, CancellationToken cancellationToken = default)
	{
		// Uses the same path as CreateUserRoleLinkAsync with a null body, but sent as a DELETE.
		return await ApiHttpService.DeleteAsync<object, Deleted>(GetUrl(RolesControllerName).AppendPathSegment(roleId).AppendPathSegment(UsersSegment).AppendPathSegment(userId).ToUri(), null, cancellationToken);
	}

	#endregion

	#region Rights
	public async Task<ErrorOr<Success>> UpdateRoleRightsAsync(int roleId, RoleRightsChangePayloadDto payload, CancellationToken cancellationToken = default)
	{
		// A role's rights are changed by a PUT to the Roles URL plus /{roleId}/Rights, for example
		// .../2/Rights for roleId 2. Unlike the other updates, the result type is Success rather
		// than Updated.
		return await ApiHttpService.PutAsync<RoleRightsChangePayloadDto, Success>(GetUrl(RolesControllerName).AppendPathSegment(roleId).AppendPathSegment(RightsControllerName).ToUri(), payload, cancellationToken);
	}

	/// <inheritdoc/>
	public async Task<ErrorOr<ODataResponse<AppUserRight>>> GetRightsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		// Rights are listed from their own top-level controller, not from under a role, with only
		// the OData options shaping the query.
		return await ApiHttpService.GetAsync<ODataResponse<AppUserRight>>(GetUrl(RightsControllerName).AddOData(request).ToUri(), cancellationToken);
	}

	#endregion
}
