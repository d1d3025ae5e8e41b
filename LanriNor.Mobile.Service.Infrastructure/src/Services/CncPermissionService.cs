/*
 * Decides whether a user may reach CNC machines, folders and files, returning ErrorOr<bool>. The
 * number-based checks first look up the target row with FirstOrErrorAsync, and ThenAsync runs the
 * permission query only when that lookup succeeded, so a lookup error passes through instead of
 * becoming false. Admins of the current HTTP request then get true; other users need a role link
 * to the machine or to the file's object type. Folder access is decided by the machine check for
 * the folder's machine.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using System.Collections.Generic;

using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class CncPermissionService : InfrastructureBase, ICncPermissionService
{
	private readonly WTDataDbContext _wtData;
	private readonly IHttpContextAccessor _httpContextAccessor;

	public CncPermissionService(ILogger<CncPermissionService> logger, WTDataDbContext wtData, IHttpContextAccessor httpContextAccessor) : base(logger)
	{
		_wtData = wtData;
		_httpContextAccessor = httpContextAccessor;
	}

	public async Task<ErrorOr<bool>> CanAccessNCMachineAsync(int userId, int machineNr, CancellationToken cancellationToken = default)
	{
		return await _wtData.Ncmachines.AsNoTracking()
				.FirstOrErrorAsync(x => x.Nr == machineNr, cancellationToken, nameof(CanAccessNCMachineAsync))
			.ThenAsync(async (isExist) =>
			{
				// The admin shortcut runs only after the lookup, so an admin still gets the
				// lookup's error for an unknown machine number.
				if (_httpContextAccessor.HttpContext.IsAdmin())
					return true;

				// Non-admins pass when any role mapped to this machine has an AppUserRoleLinks
				// entry for userId.
				return await _wtData.NcroleMachines.AsNoTracking()
					.AnyAsync(x => x.NcmachineNr == machineNr && x.UserRole.AppUserRoleLinks.Any(r => r.AppUserId == userId), cancellationToken);
			});
	}

	public async Task<ErrorOr<bool>> CanAccessNCFolderAsync(int userId, int nr, CancellationToken cancellationToken = default)
	{
		return await _wtData.Ncfolders.AsNoTracking()
				.FirstOrErrorAsync(x => x.Nr == nr, cancellationToken, nameof(CanAccessNCFolderAsync))
			.ThenAsync(async (folder) =>
			{
				// The folder has no permissions of its own; an error from either lookup is passed
				// on.
				return await CanAccessNCMachineAsync(userId, folder.NcmachineNr, cancellationToken);
			});
	}

	public async Task<ErrorOr<bool>> CanAccessNCFileAsync(int userId, int fileNr, CancellationToken cancellationToken = default)
	{
		return await _wtData.NcobjectsFiles.AsNoTracking()
				.FirstOrErrorAsync(x => x.Nr == fileNr, cancellationToken, nameof(CanAccessNCFileAsync))
			.ThenAsync(async (isExist) =>
			{
				if (_httpContextAccessor.HttpContext.IsAdmin())
					return true;

				// The file is reachable when its object type has a role entry whose role includes
				// userId.
				return await _wtData.NcobjectsFiles.AsNoTracking()
					.AnyAsync(x => x.Nr == fileNr && x.NcobjectTypeNrNavigation.NcroleObjectTypes.Any(r => r.UserRole.AppUserRoleLinks.Any(x => x.AppUserId == userId)), cancellationToken);
			});
	}

	public async Task<ErrorOr<bool>> CanAccessNCFileAsync(int userId, string fileName, CancellationToken cancellationToken = default)
	{
		// This overload does no existence lookup, so admins get true for any name.
		if (_httpContextAccessor.HttpContext.IsAdmin())
			return true;

		var fileInfo = new FileInfo(fileName);
		// For example, "Part.NC" gives Extension ".NC", which becomes "nc".
		string fileExtension = fileInfo.Extension.TrimStart('.').ToLower();

		return await _wtData.NcroleObjectTypes.AsNoTracking()
			.AnyAsync(x =>
				x.NcobjectTypeNrNavigation.FileExtension.ToLower() == fileExtension.ToLower() &&
				x.UserRole.AppUserRoleLinks.Any(ru => ru.AppUserId == userId), cancellationToken);
	}

	public async Task<ErrorOr<bool>> CanDoNCFileAsync(int userId, int fileNr, IEnumerable<NCObjectAction> actions, CancellationToken cancellationToken = default)
	{
		return await _wtData.NcobjectsFiles.AsNoTracking()
				.FirstOrErrorAsync(x => x.Nr == fileNr, cancellationToken, nameof(CanDoNCFileAsync))
			.ThenAsync(async (isExist) =>
			{
				int[] verbNrs = actions.Select(a => (int)a).ToArray();

				if (_httpContextAccessor.HttpContext.IsAdmin())
					return true;

				// Every requested verb number must appear among the verbs of the role entry's
				// object type. An empty actions list makes All true, so only the role check
				// remains.
				return await _wtData.NcobjectsFiles.AsNoTracking()
					.AnyAsync(x => x.Nr == fileNr && x.NcobjectTypeNrNavigation.NcroleObjectTypes.Any(r => r.UserRole.AppUserRoleLinks.Any(ru => ru.AppUserId == userId) && verbNrs.All(verbNr => r.NcobjectTypeNrNavigation.NcobjectTypeVerbs.Any(v => verbNr == v.NcobjectVerbNr))), cancellationToken);
			});
	}
}
