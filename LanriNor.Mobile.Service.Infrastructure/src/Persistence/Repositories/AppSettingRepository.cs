/*
 * Hands the untracked AppSettings set from WTDataDbContext to the request's OData query options.
 * Those options then build the ODataResult that is returned to the caller.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class AppSettingRepository : IAppSettingRepository
{
    private readonly WTDataDbContext _wtDataContext;

    public AppSettingRepository(WTDataDbContext wtDataContext)
    {
        _wtDataContext = wtDataContext;
    }

    public ODataResult GetSettings(ODataQueryOptions<AppSetting> options)
    {
        // AsNoTracking fits here because the settings are only read, so EF Core skips change
        // tracking.
        return options.Query(_wtDataContext.AppSettings.AsNoTracking());
    }
}
