/*
 * Reads and changes Location rows and reports outcomes as ErrorOr values instead of exceptions.
 * Create and update first run a case-insensitive name lookup through LocationNameMustBeUniqueAsync
 * and continue only on success. Update and delete then load the row through
 * EnsureLocationExistAsync, which turns a missing row into NotFound. Create and update copy DTO
 * fields through UpdateLocationWith onto a tracked entity, then persist with SaveChangesAsync. The
 * image methods load the row directly and read or replace its picture bytes.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class LocationRepository(WTDataDbContext wtDataContext) : ILocationRepository
{
    private readonly WTDataDbContext _dbContext = wtDataContext;

    public ODataResult GetLocations(ODataQueryOptions<Location> options) =>
        options
        .Query(_dbContext.Locations.AsNoTracking());

    /// <summary>
    /// A missing id gives null from FirstOrDefaultAsync, which is returned as a not-found
    /// ErrorOr result.
    /// </summary>
    public async Task<ErrorOr<Location>> GetLocationAsync(int id, CancellationToken cancellationToken) =>
        await EnsureLocationExistAsync(_dbContext.Locations
        .AsNoTracking()
        .FirstOrDefaultAsync(x => x.LocationId == id, cancellationToken));

    /// <summary>
    /// Creation takes two saves: a raw INSERT of the name alone, then a tracked lookup of that row
    /// by exact name, so the fields set afterward are written by SaveChangesAsync. It returns the
    /// new LocationId, or the Conflict error if the name is taken.
    /// </summary>
    public async Task<ErrorOr<int?>> CreateLocationAsync(LocationDto location, CancellationToken cancellationToken)
    {
        // Both sides are lowercased before comparing, so creating "depot" while "Depot" exists
        // gives Conflict and the insert never runs.
        return await (await LocationNameMustBeUniqueAsync(_dbContext.Locations.FirstOrDefaultAsync(x => x.Name.ToLower() == location.Name.ToLower(), cancellationToken)))
            .MatchFirstAsync<ErrorOr<int?>>(
            async _ =>
            {
                await _dbContext.Database.ExecuteSqlRawAsync(@"INSERT INTO Locations (Name) VALUES ({0})", [location.Name], cancellationToken: cancellationToken);

                Location newItem = await _dbContext.Locations.FirstAsync(x => x.Name == location.Name, cancellationToken);

                UpdateLocationWith(newItem, location);

                // Only when LocationTypeId is 3 is JobMasterId filled, from the first JobMaster
                // with JobType 5; for any other type, JobMasterId is not set here.
                if (location.LocationTypeId == 3)
                {
                    // On an int column, FirstOrDefaultAsync yields 0 when no JobMaster matches,
                    // and Then maps that 0 to null, so a missing match stores null rather than 0.
                    newItem.JobMasterId = (await _dbContext.JobMasters.AsNoTracking()
                        .Where(x => x.JobType == 5)
                        .Select(x => x.Id)
                        .FirstOrDefaultAsync(cancellationToken))
                        .ToErrorOr()
                        .Then(x => x == 0 ? default(int?) : x)
                        .Value;
                }

                await _dbContext.SaveChangesAsync(cancellationToken);

                return newItem.LocationId;
            },
            error =>
            {
                return Task.FromResult<ErrorOr<int?>>(error);
            });
    }

    public async Task<ErrorOr<Success>> UpdateLocationAsync(LocationDto location, CancellationToken cancellationToken)
    {
        // The lookup excludes the location's own id, so keeping its current name, or changing only
        // its case, is not a conflict.
        return await (await LocationNameMustBeUniqueAsync(_dbContext.Locations.FirstOrDefaultAsync(x => x.Name.ToLower() == location.Name.ToLower() && x.LocationId != location.LocationId, cancellationToken)))
            .MatchFirstAsync<ErrorOr<Success>>(
            async _ =>
            {
                // The row is loaded with tracking so that SaveChangesAsync picks up the changes
                // made by UpdateLocationWith. An unknown LocationId returns NotFound and nothing
                // is saved.
                ErrorOr<Location> task = await EnsureLocationExistAsync(_dbContext.Locations.FirstOrDefaultAsync(x => x.LocationId == location.LocationId, cancellationToken));

                return await task.MatchFirstAsync<ErrorOr<Success>>(
                    async oldItem =>
                    {
                        UpdateLocationWith(oldItem, location);

                        await _dbContext.SaveChangesAsync(cancellationToken);

                        return Result.Success;
                    },
                    error =>
                    {
                        return Task.FromResult<ErrorOr<Success>>(error);
                    });
            },
            error =>
            {
                return Task.FromResult<ErrorOr<Success>>(error);
            });
    }

    /// <summary>
    /// An unknown id gives NotFound. Any exception raised while removing and saving is caught and
    /// returned as a Failure error that carries its message, so the caller never sees a throw.
    /// </summary>
    public async Task<ErrorOr<Deleted>> DeleteLocationAsync(int id, CancellationToken cancellationToken)
    {
        ErrorOr<Location> task = await EnsureLocationExistAsync(_dbContext.Locations.FirstOrDefaultAsync(x => x.LocationId == id, cancellationToken));

        return await task.MatchFirstAsync(
            async oldItem =>
            {
                try
                {
                    _dbContext.Remove(oldItem);
                    await _dbContext.SaveChangesAsync(cancellationToken);

                    return Result.Deleted;
                }
                catch (Exception ex)
                {
                    return Error.Failure("General.Failure", $"Cannot delete item because it maybe used in other place. Error: {ex.Message}");
                }
            },
            error =>
            {
                return Task.FromResult<ErrorOr<Deleted>>(error);
            });
    }

    public async Task<ErrorOr<byte[]>> GetLocationImageAsync(int id, CancellationToken cancellationToken = default)
    {
        Location? item = await _dbContext.Locations.FirstOrDefaultAsync(x => x.LocationId == id, cancellationToken);

        if (item is null)
        {
            return Error.NotFound("General.NotFound", "Location is not found.");
        }

        return item.LocationPic;
    }

    /// <summary>
    /// Sets only the picture on the tracked entity and saves; all other fields stay as they were.
    /// </summary>
    public async Task<ErrorOr<Success>> UpdateLocationImageAsync(int id, byte[] data, CancellationToken cancellationToken = default)
    {
        Location? item = await _dbContext.Locations.FirstOrDefaultAsync(x => x.LocationId == id, cancellationToken);

        if (item is null)
        {
            return Error.NotFound("General.NotFound", "Location is not found.");
        }

        item.LocationPic = data;

        await _dbContext.SaveChangesAsync(cancellationToken);

        return Result.Success;
    }

    /// <summary>
    /// Takes the pending lookup task so callers can pass FirstOrDefaultAsync straight in; it awaits
    /// the task and maps null to NotFound.
    /// </summary>
    private static async Task<ErrorOr<Location>> EnsureLocationExistAsync(Task<Location?> task)
    {
        Location? location = await task;

        if (location is null)
        {
            return Error.NotFound("General.NotFound", "Location is not found.");
        }

        return location;
    }

    /// <summary>
    /// The inverse check: any row found means the name is in use and gives Conflict, while no row
    /// gives Success.
    /// </summary>
    private static async Task<ErrorOr<Success>> LocationNameMustBeUniqueAsync(Task<Location?> task)
    {
        Location? location = await task;

        if (location is not null)
        {
            return Error.Conflict("General.Conflict", "Location name must be unique");
        }

        return Result.Success;
    }

    /// <summary>
    /// Copies the editable fields onto an entity; LocationId, LocationPic and JobMasterId are left
    /// untouched.
    /// </summary>
    private static void UpdateLocationWith(Location old, LocationDto locationDto)
    {
        old.Name = locationDto.Name;
        // A null Address is stored as an empty string.
        old.Address = locationDto.Address ?? string.Empty;
        old.UpLocationId = locationDto.UpLocationId;
        old.LocationTypeId = locationDto.LocationTypeId;
        old.StorageLocationId = locationDto.StorageLocationId;
        old.AccountNr = locationDto.AccountNr;
    }
}
