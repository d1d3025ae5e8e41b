/*
 * Builds a user from token claims (id, name, and comma-separated role and right lists), then takes
 * database roles and dashboard permissions through the two Apply methods. Right checks accept
 * either a right named in the token or a right linked to an assigned role. A dashboard permission
 * is the OR of every permission row that matches the id and one of the user's roles. Call
 * ApplyUserWtRoles before any check that depends on roles; until then only claim rights count, and
 * MyPermissionFor and IsAdminUser fall back to the name test or zero.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Claims;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Client.Application.Pocos.Authentication;

public class User
{
    public const int ADMIN_USER_ID = 1;

    private readonly List<string> _roles = [];
    private readonly List<string> _rights = [];
    private readonly List<AppUserRole> _appUserRoles = [];
    private readonly List<PermissionDto> _permissionsV2 = [];

    public User() { }

    /// <summary>
    /// The NameIdentifier, Name, Role and "Rights" claims must all be present. A missing id makes
    /// int.Parse throw, and a missing role or rights claim makes Split throw on null. Only the
    /// first claim of each type is used, so a Role claim of "A,B" yields the two roles A and B.
    /// </summary>
    public User(ParsedTokenData parsedTokenData)
    {
        ArgumentNullException.ThrowIfNull(parsedTokenData, nameof(parsedTokenData));
        UserId = int.Parse(parsedTokenData.Claims.Where(x => x.Type == ClaimTypes.NameIdentifier).Select(x => x.Value).FirstOrDefault()!);
        UserName = parsedTokenData.Claims.Where(x => x.Type == ClaimTypes.Name).Select(x => x.Value).FirstOrDefault()!;
        _roles.AddRange(parsedTokenData.Claims.Where(x => x.Type == ClaimTypes.Role).Select(x => x.Value).FirstOrDefault()!.Split(","));
        _rights.AddRange(parsedTokenData.Claims.Where(x => x.Type == "Rights").Select(x => x.Value).FirstOrDefault()!.Split(","));
    }

    /// <summary>
    /// Follows the same claim rules as the constructor above, but with no null check on the
    /// sequence.
    /// </summary>
    public User(IEnumerable<Claim> claims)
    {
        UserId = int.Parse(claims.Where(x => x.Type == ClaimTypes.NameIdentifier).Select(x => x.Value).FirstOrDefault()!);
        UserName = claims.Where(x => x.Type == ClaimTypes.Name).Select(x => x.Value).FirstOrDefault()!;
        _roles.AddRange(claims.Where(x => x.Type == ClaimTypes.Role).Select(x => x.Value).FirstOrDefault()!.Split(","));
        _rights.AddRange(claims.Where(x => x.Type == "Rights").Select(x => x.Value).FirstOrDefault()!.Split(","));
    }

    public int UserId { get; private set; }
    public string UserName { get; private set; } = string.Empty;
    public IReadOnlyCollection<string> ClaimRoles => _roles.AsReadOnly();
    public IReadOnlyCollection<string> ClaimRights => _rights.AsReadOnly();
    public IReadOnlyCollection<AppUserRole> Roles => _appUserRoles.AsReadOnly();
    public IReadOnlyCollection<PermissionDto> PermissionsV2 => _permissionsV2.AsReadOnly();
    
    /// <summary>
    /// Replaces any earlier roles rather than appending to them; HasWtRight, IsAdminUser and
    /// MyPermissionFor read this list.
    /// </summary>
    public void ApplyUserWtRoles(IEnumerable<AppUserRole> roles)
    {
        _appUserRoles.Clear();
        _appUserRoles.AddRange(roles);
    }

    /// <summary>
    /// Replaces any earlier permissions; only MyPermissionFor reads them.
    /// </summary>
    public void ApplyPermissions(IEnumerable<PermissionDto> permissions)
    {
        _permissionsV2.Clear();
        _permissionsV2.AddRange(permissions);
    }

    /// <summary>
    /// Combines rights of the selected node/dashboard
    /// Node-/DashboardRights are mapped to AppRightId in the database
    /// </summary>
    public DashboardRights MyPermissionFor(int id, DashboardTypes dashboardType)
    {
        // Starts with no flags and ORs in the Right of each matching row, so rows with Right 1 and
        // 4 give 5. Dashboard types other than Category and Dashboard return 0.
        DashboardRights myPermission = 0;
        // merge node rights
        if (dashboardType == DashboardTypes.Category)
        {
            _permissionsV2.FindAll(p => p.DashboardCategoryId == id && _appUserRoles.Exists(x => x.UserRoleId == p.RoleId)).ForEach(p => myPermission |= p.Right);
        }
        // merge dashboardroles
        if (dashboardType == DashboardTypes.Dashboard)
        {
            _permissionsV2.FindAll(p => p.DashboardId == id && _appUserRoles.Exists(x => x.UserRoleId == p.RoleId)).ForEach(p => myPermission |= p.Right);
        }
        return myPermission;
    }

    /// <summary>
    /// True if the token's "Rights" claim names the right, or any assigned role links to an app
    /// right whose id equals the enum value.
    /// </summary>
    public bool HasWtRight(WtRight right)
	{
		// Uses a case-sensitive comparison against the enum member's name as it appears in the
		// claim.
		if (_rights.Contains(right.ToString()))
		{
			return true;
		}
		foreach (AppUserRole appUserRole in _appUserRoles)
		{
			foreach (AppRoleRightLink appRoleRightLink in appUserRole.AppRoleRightLinks)
			{
				// Compares the enum's numeric value with the linked AppRightId.
				if (appRoleRightLink.AppRight.AppRightId == (int)right)
				{
					return true;
				}
			}
		}
		return false;
	}

    /// <summary>
    /// Returns false for an empty sequence.
    /// </summary>
    public bool OneOf(IEnumerable<WtRight> rights)
    {
        return rights.Any(HasWtRight);
    }

    /// <summary>
    /// Returns true for an empty sequence.
    /// </summary>
    public bool AllOf(IEnumerable<WtRight> rights)
    {
        return rights.All(HasWtRight);
    }

    /// <summary>
    /// Matches either the user name or any assigned role name, ignoring case; the role test needs
    /// ApplyUserWtRoles first.
    /// </summary>
    public bool IsAdminUser =>
        (string.Equals(UserName, SysConsts.AdminUser, StringComparison.OrdinalIgnoreCase))
        || _appUserRoles.Exists(i => string.Equals(i.UserRole, SysConsts.AdminRole, StringComparison.OrdinalIgnoreCase));

    public bool IsAdminLevelUser => (IsAdminUser || HasWtRight(WtRight.VIEW_ADMIN_MENU));
}
