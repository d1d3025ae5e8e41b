/*
 * Reads and writes CustomData rows, stamping audit fields from the current HTTP user and local
 * time on each write. Create and update copy the DTO into an entity through ToEntity and then set
 * the audit fields. All writes save immediately, and missing rows give NotFound errors.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

internal class CustomDataRepository(WTDataDbContext wtDataContext, IHttpContextAccessor httpContextAccessor) : ICustomDataRepository
{
    private readonly WTDataDbContext _wtDataContext = wtDataContext;
    private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;
    
    public ODataResult Get(ODataQueryOptions<CustomData> options)
        => options.Query(_wtDataContext.CustomData.AsNoTracking());

    public IQueryable<CustomData> GetById(int nr)
    {
        return _wtDataContext.CustomData
            .AsNoTracking()
            .Where(cd => cd.Nr == nr);
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Created>> CreateAsync(CustomDataDto customDataDto, CancellationToken cancellationToken = default)
    {
        var customData = new CustomData();
        customDataDto.ToEntity(customData);
        // Creator and modifier get the same name, and with no HttpContext or identity the chain
        // yields null.
        customData.Guser = customData.Muser = _httpContextAccessor.HttpContext?.User?.Identity?.Name;
        // One assignment gives Gdate and Mdate the same local time.
        customData.Gdate = customData.Mdate = DateTime.Now;
        _wtDataContext.CustomData.Add(customData);
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return ErrorOr.Result.Created;
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Updated>> UpdateAsync(int nr, CustomDataDto customDataDto, CancellationToken cancellationToken = default)
    {
        var customData = await _wtDataContext.CustomData.FirstOrDefaultAsync(cd => cd.Nr == nr, cancellationToken);
        if (customData is null)
        {
            return ErrorOr.Error.NotFound(description: $"CustomData with Nr {nr} not found.");
        }
        customDataDto.ToEntity(customData);
        // Set after ToEntity so the audit values win over anything the DTO copied, while Guser and
        // Gdate are not touched here.
        customData.Muser = _httpContextAccessor.HttpContext?.User?.Identity?.Name;
        customData.Mdate = DateTime.Now;
        // The entity is already tracked, and Update marks all its properties modified, so the save
        // writes every column.
        _wtDataContext.CustomData.Update(customData);
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return ErrorOr.Result.Updated;
    }

    public async Task<ErrorOr.ErrorOr<ErrorOr.Deleted>> DeleteAsync(int nr, CancellationToken cancellationToken = default)
    {
        // A tracked load lets Remove delete the row, and an unknown nr returns NotFound before any
        // change.
        var customData = await _wtDataContext.CustomData.FirstOrDefaultAsync(cd => cd.Nr == nr, cancellationToken);
        if (customData is null)
        {
            return ErrorOr.Error.NotFound(description: $"CustomData with Nr {nr} not found.");
        }
        _wtDataContext.CustomData.Remove(customData);
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return ErrorOr.Result.Deleted;
    }

}
