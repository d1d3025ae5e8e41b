/*
 * Reads, upserts and deletes configuration strings kept in the UserDatas table. A row with a null
 * UserId is a system setting, and a row with a UserId is a per-user setting under the same Label.
 * Lookups use no-tracking queries. The save methods load a tracked row so that changing its fields
 * and calling SaveChangesAsync issues an update, or they add a new row when none matches. Failures
 * come back as ErrorOr values rather than exceptions, and each write is committed within the call
 * that makes it.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

internal class ConfigRepository(WTRmpDbContext wtWebContext) : IConfigRepository
{
    private readonly WTRmpDbContext _wtWebContext = wtWebContext;

    /// <summary>
    /// Hands the raw no-tracking query to the OData options, which apply filtering, ordering and
    /// paging over both system and user rows.
    /// </summary>
    public ODataResult Get(ODataQueryOptions<UserData> options)
        => options.Query(_wtWebContext.UserDatas.AsNoTracking());

    public async Task<ErrorOr.ErrorOr<string>> GetSystemConfigAsync(string key, CancellationToken cancellationToken = default)
    {
        var userData = await _wtWebContext.UserDatas
                                        .AsNoTracking()
                                        .FirstOrDefaultAsync(x => x.Label == key && x.UserId == null, cancellationToken);
        if (userData is null)
        {
            return ErrorOr.Error.NotFound(description: $"Config with key '{key}' not found.");
        }
        return userData.Data!;
    }

    /// <summary>
    /// SaveUserConfigAsync stores UserId lowercased, so the name is lowercased to match.
    /// </summary>
    public async Task<ErrorOr.ErrorOr<string>> GetUserConfigAsync(string user, string key, CancellationToken cancellationToken = default)
    {
        var userData = await _wtWebContext.UserDatas
                                        .AsNoTracking()
                                        .FirstOrDefaultAsync(x => x.Label == key && x.UserId == user.ToLower(), cancellationToken);
        if (userData is null)
        {
            return ErrorOr.Error.NotFound(description: $"Config with key '{key}' for user '{user}' not found.");
        }
        return userData.Data!;
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Created>> SaveSystemConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default)
    {
        var userdata = await _wtWebContext.UserDatas
                                                           .FirstOrDefaultAsync(x => x.Label == key && x.UserId == null, cancellationToken);
        // Taken once so that a new row gets identical created and updated times.
        DateTime now = DateTime.Now;
        if (userdata is null)
        {
            userdata = new UserData() { Label = key, Data = data, CreatedBy = user, CreatedTime = now, UpdatedBy = user, UpdatedTime = now };
            _wtWebContext.UserDatas.Add(userdata);
        }
        else
        {
            // An update keeps CreatedBy and CreatedTime from the first save, and the result is
            // Created whether the row was inserted or changed.
            userdata.Data = data;
            userdata.UpdatedBy = user;
            userdata.UpdatedTime = now;
        }
        await _wtWebContext.SaveChangesAsync(cancellationToken);
        return ErrorOr.Result.Created;
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Created>> SaveUserConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default)
    {
        var userdata = await _wtWebContext.UserDatas
                                                            .FirstOrDefaultAsync(x => x.Label == key && x.UserId!= null && x.UserId.ToLower() == user.ToLower(), cancellationToken);
        DateTime now = DateTime.Now;
        if (userdata is null)
        {
            userdata = new UserData() { UserId = user.ToLower(), Label = key, Data = data, CreatedBy = user, CreatedTime = now, UpdatedBy = user, UpdatedTime = now };
            _wtWebContext.UserDatas.Add(userdata);
        }
        else
        {
            userdata.Data = data;
            userdata.UpdatedBy = user;
            userdata.UpdatedTime = now;
        }
        await _wtWebContext.SaveChangesAsync(cancellationToken);
        return ErrorOr.Result.Created;
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Deleted>> DeleteConfigAsync(int id, CancellationToken cancellationToken = default)
    {
        // SingleOrErrorAsync gates the removal, and ThenAsync runs the delete only when it yields
        // an entity, otherwise passing its error through.
        return await _wtWebContext.UserDatas.SingleOrErrorAsync(x => x.Id == id, cancellationToken: cancellationToken)
                                            .ThenAsync(async (userData) => {
                                                _wtWebContext.UserDatas.Remove(userData);
                                                await _wtWebContext.SaveChangesAsync(cancellationToken);
                                                return ErrorOr.Result.Deleted;
                                            });
    }

    /// <summary>
    /// Matches on label alone, so every system and user row stored under the label is removed.
    /// </summary>
    public async Task<ErrorOr.ErrorOr<ErrorOr.Deleted>> DeleteConfigAsync(string key, CancellationToken cancellationToken = default)
    {
        // The first matching row only decides whether anything exists, and the rows actually
        // removed come from the separate query below.
        return await _wtWebContext.UserDatas.FirstOrErrorAsync(x => x.Label == key, cancellationToken: cancellationToken)
                                            .ThenAsync(async (userData) =>
                                            {
                                                _wtWebContext.UserDatas.RemoveRange(await _wtWebContext.UserDatas.Where(x => x.Label == key).ToListAsync(cancellationToken));
                                                await _wtWebContext.SaveChangesAsync(cancellationToken);
                                                return ErrorOr.Result.Deleted;
                                            });
    }

}
