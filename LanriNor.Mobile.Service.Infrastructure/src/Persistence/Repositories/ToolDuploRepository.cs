/*
 * Queries and maintains ToolDuplo records and their position in the location tree, all through one
 * WTDataDbContext. The list queries build unexecuted IQueryable filters: by job status, by job id,
 * and by a location together with its descendants, found by recursive child lookups. They pass
 * these to options.Query. Create and update check that the ToolNr/DuploNr pair and UniqueText are
 * unique, may seed a default place's DefTool/DefDuploNr, and copy request fields through
 * UpdateToolDuploWith before saving. Transfer runs inside TransactionContextAsync: it checks the
 * source side for active jobs, records the previous position, then applies the target location or
 * place. Outcomes come back as ErrorOr values.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

using System.Linq;

using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

/// <summary>
/// Every query and save goes through the single injected context. Tracked entities changed in one
/// step, such as a LocationPlace whose defaults are seeded, are therefore written by the later
/// SaveChangesAsync in the same call.
/// </summary>
internal class ToolDuploRepository : InfrastructureBase, IToolDuploRepository
{
    private readonly WTDataDbContext _wtDataContext;

    public ToolDuploRepository(
        ILogger<ToolDuploRepository> logger,
        WTDataDbContext wtDataContext)
        : base(logger)
    {
        _wtDataContext = wtDataContext;
    }

    /// <summary>
    /// Each Where clause switches itself off when its list is empty or LocationId is null, so an
    /// empty request matches every ToolDuplo. The two job filters are independent Any checks and
    /// can be met by different JobDuplos. Example: with JobStatus [60] and JobIds [7], a duplo
    /// linked to job 7 in status 10 and to job 8 in status 60 passes.
    /// </summary>
    public ODataResult GetToolDuplos(ODataQueryOptions<ToolDuplo> options, ToolDuploDto request)
    {
        // Like GetLocationPlaceDuplos, this list holds the requested location and its descendants.
        var allLocationIds = GetLocationIds(request.LocationId);
        // GetLocationIds returns only descendants, so the requested id is added here. When
        // LocationId is null the recursive lookup still runs, but the location filter ignores the
        // list.
        allLocationIds.Add(request.LocationId);

        var query = _wtDataContext.ToolDuplos
            .Include("JobDuplos.Job")
            .Where(x => request.JobStatus.Count == 0 || x.JobDuplos.Any(x => request.JobStatus.Contains(x.Job.Status)))
            .Where(x => request.JobIds.Count == 0 || x.JobDuplos.Any(x => request.JobIds.Contains(x.JobId)))
            .Where(x => request.LocationId == null || allLocationIds.Contains(x.CurLoc));

        // The query is not executed here; options.Query receives it with all filters composed and
        // produces the ODataResult.
        return options.Query(query);
    }

    /// <summary>
    /// This method is used for getting the location graph. Method should strech the full or sub-location depending
    /// on the <see cref="LocationPlaceDuploRequest.LocationId"/>
    /// </summary>
    /// <param name="options">OData QueryOptions</param>
    /// <param name="request">Requet model containing anything needed for filtering</param>
    /// <returns>The paged result of the Location Nodes</returns>
    public ODataResult GetLocationPlaceDuplos(
        ODataQueryOptions<LocationPlaceDuplo> options,
        LocationPlaceDuploRequest request)
    {
        // Null filter lists become empty lists so the Count == 0 checks in the query below can
        // switch each filter off.
        var jobIds = request.JobIds ?? new List<int>();

        var jobStatus = request.JobStatus ?? new List<int>();

        var currentLocationId = request.LocationId;

        // GetSubLocationIds returns children first, then deeper levels, and the requested id is
        // put in front. Example: if location 4 has children 9 and 12, and 12 has child 20, the
        // list is [4, 9, 12, 20]. No LocationId gives an empty list, and the location filter is
        // skipped.
        var allLocationIds = currentLocationId.HasValue
            ? new List<int> { currentLocationId.Value }.Concat(GetSubLocationIds(currentLocationId.Value)).ToList()
            : new List<int>();

        // The first UNION branch gives one row per location place, carrying the duplo on it or a
        // null duplo. A location with no places yields a row with both ids null. The second branch
        // gives the duplos at a location without a place, or one row with a null duplo. UNION
        // drops duplicate rows. The first Where then removes rows with neither a place nor a
        // duplo, so empty places stay listed but bare locations only appear through their
        // placeless duplos.
        var query = _wtDataContext.Set<LocationPlaceDuplo>()
            .FromSqlRaw(
                @"
SELECT DISTINCT
    loc.LocationId AS CurLocationId
    ,place.Id AS CurPlaceId
    ,duplo.Id AS ToolDuploId
FROM [dbo].[Locations] loc
LEFT JOIN [dbo].[LocationPlaces] AS place ON loc.LocationId = place.LocationId
LEFT JOIN [dbo].[ToolDuplos] AS duplo ON loc.LocationId = duplo.CurLoc AND place.Id = duplo.CurPlace AND duplo.CurPlace is not null

UNION

SELECT DISTINCT
    loc.LocationId AS CurLocationId
    ,null AS CurPlaceId
    ,duplo.Id AS ToolDuploId
FROM [dbo].[Locations] loc
LEFT JOIN [dbo].[ToolDuplos] AS duplo ON loc.LocationId = duplo.CurLoc AND duplo.CurPlace is null
")
            .AsNoTracking()
            .Where(x => x.CurPlaceId.HasValue || x.ToolDuploId.HasValue)
            .Where(item =>
                (!request.HasCurrentDuplo.HasValue ||
                 (!request.HasCurrentDuplo.Value ||
                 (request.HasCurrentDuplo.Value && item.ToolDuploId.HasValue)))
                && (jobStatus.Count == 0 || item.CurPlace.ToolDuploCurPlaceNavigation
                        .Any(x => x.JobDuplos.Any(jd => jobStatus.Contains(jd.Job.Status)))
                    || _wtDataContext.ToolDuplos
                        .Any(d => d.Id == item.ToolDuploId && d.JobDuplos.Any(jd => jobStatus.Contains(jd.Job.Status))))
                && (jobIds.Count == 0 || item.CurPlace.ToolDuploCurPlaceNavigation
                        .Any(x => x.JobDuplos.Any(jd => jobIds.Contains(jd.JobId)))
                    || _wtDataContext.ToolDuplos
                        .Any(d => d.Id == item.ToolDuploId && d.JobDuplos.Any(jd => jobIds.Contains(jd.JobId))))
                && (!currentLocationId.HasValue || allLocationIds.Contains(item.CurLocationId)));

        // In the filters above, HasCurrentDuplo only restricts rows when it is true, which keeps
        // rows with a duplo. Null or false keeps everything. A job filter passes when any duplo on
        // the row's place, or the row's own duplo, has a matching JobDuplo. The location filter
        // applies only when LocationId was given.
        return options.Query(query);
    }

    /// <summary>
    /// Depth-first search issuing one query per visited location. Rows that name themselves as
    /// parent are excluded, which stops self-recursion. The parent links under locationId must
    /// contain no longer cycles.
    /// </summary>
    private List<int> GetSubLocationIds(int locationId)
    {
        var subIds = _wtDataContext.Locations
            .Where(x => x.LocationId != locationId && x.UpLocationId == locationId)
            .Select(x => x.LocationId)
            .ToList();

        var recursiveIds = new List<int>();

        foreach (var subId in subIds)
        {
            recursiveIds.AddRange(GetSubLocationIds(subId));
        }

        // Direct children come first, followed by the deeper descendants of each child in turn.
        subIds.AddRange(recursiveIds);

        return subIds;
    }

    /// <summary>
    /// The query is untracked and unexecuted. Callers compose or run it, and entities read from it
    /// are not saved by this context's SaveChangesAsync.
    /// </summary>
    public IQueryable<ToolDuplo> GetToolDuplo(int id)
    {
        return _wtDataContext.ToolDuplos
            .AsNoTracking()
            .Where(x => x.Id == id);
    }

    /// <summary>
    /// Excluding request.ToolDuploId lets a record keep its own text during an edit. Any other
    /// record with the same UniqueText produces a Validation error.
    /// </summary>
    public async Task<ErrorOr<Success>> IsToolDuploTextIdUniqueAsync(
        ToolDuploValidationRequest request,
        CancellationToken cancellationToken = default)
    {
        var existingToolDuplo = await _wtDataContext.ToolDuplos
            .AsNoTracking()
            .AnyAsync(x => x.Id != request.ToolDuploId && x.UniqueText == request.UniqueText, cancellationToken);

        if (existingToolDuplo)
        {
            return Error.Validation("General.Validation", $"{nameof(request.UniqueText)} already exist");
        }

        return Result.Success;
    }

    /// <summary>
    /// A record with the same ToolNr and DuploNr is rejected with a Conflict before any other check
    /// or write.
    /// </summary>
    public async Task<ErrorOr<int?>> CreateToolDuploAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken = default)
    {
        var errors = await EnsureToolDuploUniqueAsync(
            () => _wtDataContext.ToolDuplos.FirstOrDefaultAsync(x => x.ToolNr == request.ToolNr && x.DuploNr == request.DuploNr, cancellationToken));

        if (errors.IsError)
        {
            return errors.Errors;
        }

        return await CreateToolDuploInternalAsync(request, userName, cancellationToken);
    }

    /// <summary>
    /// No Id is excluded from the UniqueText lookup here, so any existing record with that text
    /// blocks creation.
    /// </summary>
    private async Task<ErrorOr<int?>> CreateToolDuploInternalAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken)
    {
        // Check if UniqueText is not used by another record
        var existingToolDuplo = await _wtDataContext.ToolDuplos
            .FirstOrDefaultAsync(x => x.UniqueText == request.UniqueText, cancellationToken);

        if (existingToolDuplo != null)
        {
            return Error.Validation("General.Validation", "Text-Id has already exist");
        }

        // Check/update DefTool and DefDuploNr if DefPlace is set and both DefTool and DefDuploNr are <= 0
        if (request.DefPlace.HasValue)
        {
            var locationPlaceResult = await EnsureLocationPlaceExistsAsync(request.DefPlace, cancellationToken);

            if (locationPlaceResult.IsError)
            {
                // A missing default place becomes a Failure error carrying the not-found
                // description. The update path reports the same case as NotFound.
                return Error.Failure(description: locationPlaceResult.Errors[0].Description);
            }

            var locationPlace = locationPlaceResult.Value;
            // The default is seeded only when both fields are zero or below. Example: DefTool 0
            // and DefDuploNr 0 are replaced by the request values, while DefTool 3 with DefDuploNr
            // 0 is left unchanged. The place is tracked, so the change is saved together with the
            // new duplo.
            if (locationPlace.DefTool <= 0 && locationPlace.DefDuploNr <= 0)
            {
                locationPlace.DefTool = request.ToolNr;
                locationPlace.DefDuploNr = request.DuploNr;
            }
        }

        // Create toolDuplo and update properties
        var newItem = new ToolDuplo
        {
            Guser = userName,
            Gdate = DateTime.Now,
        };

        // The position is resolved before the other fields are copied. On error, Add and
        // SaveChangesAsync are skipped, so this call writes nothing.
        var validationResult = await AssignCurLocationAsync(newItem, request, cancellationToken);

        if (validationResult.IsError)
        {
            return validationResult.Errors;
        }

        // UpdateToolDuploWith also stamps Mdate and Muser, so a new record gets both the creation
        // and the modification stamps.
        UpdateToolDuploWith(userName, newItem, request);

        _wtDataContext.Add(newItem);
        await _wtDataContext.SaveChangesAsync(cancellationToken);

        // Id is read after SaveChangesAsync, when EF has filled in any store-generated key.
        return newItem.Id;
    }

    /// <summary>
    /// CurPlace takes precedence when both are given; the request's CurLoc is then ignored and the
    /// place's own LocationId is used. The occupancy check runs before the existence check. An
    /// unknown place id that no duplo uses therefore ends as NotFound.
    /// </summary>
    private async Task<ErrorOr<Success>> AssignCurLocationAsync(
        ToolDuplo newItem,
        CreateOrUpdateToolDuploDto request,
        CancellationToken cancellationToken)
    {
        if (request.CurLoc == null && request.CurPlace == null)
        {
            return Error.Validation("General.Validation", "Either CurLoc or CurPlace must be specified.");
        }

        if (request.CurPlace != null)
        {
            var isCurPlaceUsed = await _wtDataContext.ToolDuplos
                .AsNoTracking()
                .AnyAsync(x => x.CurPlace == request.CurPlace!.Value, cancellationToken);

            if (isCurPlaceUsed)
            {
                return Error.Validation("General.Validation", "CurPlace is already used by another ToolDuplo.");
            }

            var locationResult = await EnsureLocationPlaceExistsAsync(request.CurPlace, cancellationToken);
            if (locationResult.IsError)
            {
                return Error.NotFound("General.NotFound", locationResult.Errors[0].Description);
            }

            newItem.CurLoc = locationResult.Value.LocationId;
            newItem.CurPlace = locationResult.Value.Id;

            return Result.Success;
        }
        else
        {
            // A CurLoc of type 5 is used as-is. Otherwise a child of type 5 is chosen, or CurLoc
            // itself when there is none. Example: CurLoc 10 with child 11 of type 5 gives 11, and
            // without such a child gives 10. With several matching children, no order is given.
            var isStoragePlace = await _wtDataContext.Locations
                .AsNoTracking()
                .AnyAsync(x => x.LocationId == request.CurLoc!.Value
                    && x.LocationTypeId == 5,
                cancellationToken);

            if (isStoragePlace)
            {
                newItem.CurLoc = request.CurLoc!.Value;
            }
            else
            {
                // Otherwise try to find a location of the same type whose UpLocation is CurLoc,
                // falling back to CurLoc itself
                var storageAreaLocation = await _wtDataContext.Locations
                    .AsNoTracking()
                    .FirstOrDefaultAsync(x => x.UpLocationId == request.CurLoc!.Value
                        && x.LocationTypeId == 5,
                    cancellationToken);

                newItem.CurLoc = storageAreaLocation?.LocationId ?? request.CurLoc!.Value;
            }
        }

        // Only the location-only branch reaches this point, because the place branch returns
        // earlier. The duplo is left without a place.
        newItem.CurPlace = null;

        return Result.Success;
    }

    /// <summary>
    /// Nullable counterpart used by GetToolDuplos. A null id matches locations whose UpLocationId
    /// is null, and their subtrees. Unlike GetSubLocationIds it does not exclude self-parented
    /// rows, so it requires that no location is its own parent.
    /// </summary>
    private List<int?> GetLocationIds(int? id)
    {
        var result = new List<int?>();
        var idsFromLocations = _wtDataContext.Locations
                   .Where(x => x.UpLocationId == id)
                   .Select(x => (int?)x.LocationId)
                   .ToList();
        result.AddRange(idsFromLocations);
        idsFromLocations.ForEach(x => result.AddRange(GetLocationIds(x)));
        return result;
    }

    /// <summary>
    /// Shared by create and update. Every listed field is overwritten, so a null DefPlace or
    /// UniqueText in the request clears the stored value. CurLoc, CurPlace and the Prev fields are
    /// not touched here, so position changes only through AssignCurLocationAsync or a transfer.
    /// </summary>
    private static void UpdateToolDuploWith(string userName, ToolDuplo toolDuplo, CreateOrUpdateToolDuploDto data)
    {
        toolDuplo.ToolNr = data.ToolNr;
        toolDuplo.DuploNr = data.DuploNr;
        toolDuplo.T = data.T;
        toolDuplo.ToolLife = data.ToolLife;
        toolDuplo.How = data.How;
        toolDuplo.Mdate = DateTime.Now;
        toolDuplo.Muser = userName;
        toolDuplo.DefPlace = data.DefPlace;
        toolDuplo.UniqueText = data.UniqueText;
    }

    /// <summary>
    /// A null id and an id with no matching row return the same NotFound error. The loaded place is
    /// tracked and includes its Location, so callers can edit it and read LocationId or the parent
    /// link.
    /// </summary>
    private async Task<ErrorOr<LocationPlace>> EnsureLocationPlaceExistsAsync(
        int? locationPlaceId,
        CancellationToken cancellationToken = default)
    {
        if (locationPlaceId.HasValue)
        {
            var locationPlace = await _wtDataContext.LocationPlaces
                .Include(x => x.Location)
                .FirstOrDefaultAsync(x => x.Id == locationPlaceId.Value, cancellationToken);

            if (locationPlace is not null)
            {
                return locationPlace;
            }
        }

        return Error.NotFound("Location place not found", "A 'Not Found' error has occurred.");
    }

    /// <summary>
    /// The lookup is passed as a delegate so create and update can supply different predicates;
    /// update excludes its own Id. Any returned row means a Conflict.
    /// </summary>
    private static async Task<ErrorOr<Success>> EnsureToolDuploUniqueAsync(Func<Task<ToolDuplo?>> func)
    {
        var result = await func();

        if (result is not null)
        {
            return Error.Conflict("ToolNr DuploNr combination must be unique", "A conflict error has occurred.");
        }

        return Result.Success;
    }

    /// <summary>
    /// Inverse of EnsureToolDuploUniqueAsync: a null result becomes NotFound; otherwise the found
    /// entity, tracked when the delegate's query tracks, is returned.
    /// </summary>
    private static async Task<ErrorOr<ToolDuplo>> EnsureToolDuploExist(Func<Task<ToolDuplo?>> func)
    {
        var result = await func();

        if (result is null)
        {
            return Error.NotFound("ToolDuplo does not exist", "A 'Not Found' error has occurred.");
        }

        return result;
    }

    /// <summary>
    /// Checks run in this order: pair uniqueness excluding the record itself, existence, then
    /// UniqueText and DefPlace in ApplyToolDuploUpdateAsync. An unknown Id whose pair is free ends
    /// as NotFound. The update never moves the duplo.
    /// </summary>
    public async Task<ErrorOr<Success>> UpdateToolDuploAsync(CreateOrUpdateToolDuploDto request, string userName, CancellationToken cancellationToken = default)
    {
        var uniqueResult = await EnsureToolDuploUniqueAsync(
            () => _wtDataContext.ToolDuplos.FirstOrDefaultAsync(
                x => x.ToolNr == request.ToolNr && x.DuploNr == request.DuploNr && x.Id != request.Id,
                cancellationToken));

        if (uniqueResult.IsError)
        {
            return uniqueResult.Errors;
        }

        var existResult = await EnsureToolDuploExist(() => _wtDataContext.ToolDuplos.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken));

        if (existResult.IsError)
        {
            return existResult.Errors;
        }

        var toolDuplo = existResult.Value;

        return await ApplyToolDuploUpdateAsync(toolDuplo!, request, userName, cancellationToken);
    }

    /// <summary>
    /// toolDuplo was loaded with tracking, so the field changes from UpdateToolDuploWith are saved
    /// by SaveChangesAsync, along with any default-place seeding. An early return leaves both
    /// unsaved in this call. A missing DefPlace is reported as NotFound.
    /// </summary>
    private async Task<ErrorOr<Success>> ApplyToolDuploUpdateAsync(
        ToolDuplo toolDuplo,
        CreateOrUpdateToolDuploDto request,
        string userName,
        CancellationToken cancellationToken)
    {
        // UniqueText check
        var uniqueCheck = await _wtDataContext.ToolDuplos
            .FirstOrDefaultAsync(x => x.UniqueText == request.UniqueText && x.Id != request.Id, cancellationToken);

        if (uniqueCheck is not null)
        {
            return Error.Validation("General.Validation", "Text-Id already exist");
        }

        // DefPlace logic
        if (request.DefPlace.HasValue)
        {
            var locationPlaceResult = await EnsureLocationPlaceExistsAsync(request.DefPlace, cancellationToken);

            if (locationPlaceResult.IsError)
            {
                return Error.NotFound(description: locationPlaceResult.Errors[0].Description);
            }

            var locationPlace = locationPlaceResult.Value;

            if (locationPlace.DefTool <= 0 && locationPlace.DefDuploNr <= 0)
            {
                locationPlace.DefTool = request.ToolNr;
                locationPlace.DefDuploNr = request.DuploNr;
            }
        }

        UpdateToolDuploWith(userName, toolDuplo, request);
        await _wtDataContext.SaveChangesAsync(cancellationToken);

        return Result.Success;
    }

    /// <summary>
    /// A missing record passes the NotFound error through the second branch of MatchFirstAsync. Any
    /// exception thrown while saving the removal is returned as a Failure carrying the exception
    /// message.
    /// </summary>
    public async Task<ErrorOr<Deleted>> DeleteToolDuploAsync(int id, string userName, CancellationToken cancellationToken = default)
    {
        var toolToDelete = await EnsureToolDuploExist(() => _wtDataContext.ToolDuplos.FirstOrDefaultAsync(x => x.Id == id, cancellationToken));

        return await toolToDelete.MatchFirstAsync(async (toolDuplo) =>
        {
            _wtDataContext.Remove(toolDuplo);
            try
            {
                await _wtDataContext.SaveChangesAsync(cancellationToken);

                return Result.Deleted;
            }
            catch (Exception ex)
            {
                return Error.Failure(description: ex.Message);
            }
        }, (error) => Task.FromResult<ErrorOr<Deleted>>(error));
    }

    /// <summary>
    /// The lookup, both validation steps and the save all run inside the delegate given to the base
    /// class TransactionContextAsync. The includes load the current place with its Location and the
    /// current location with its UpLocation, which ResolveAndVerifyFromLocationAsync reads.
    /// </summary>
    public async Task<ErrorOr<Success>> TransferDuploAsync(ToolDuploTransferDto request, CancellationToken cancellationToken = default)
    {
        return await TransactionContextAsync(_wtDataContext, async () =>
        {
            var toolDuplo = await _wtDataContext.ToolDuplos
                .Include(x => x.ToolNrNavigation)
                    .ThenInclude(x => x!.ToolParts)
                .Include(x => x.CurPlaceNavigation)
                    .ThenInclude(x => x!.Location)
                .Include(x => x.CurLocNavigation)
                    .ThenInclude(x => x!.UpLocation)
                .FirstOrDefaultAsync(x => x.Id == request.DuploId, cancellationToken);

            if (toolDuplo is null)
            {
                return Error.NotFound(
                    description: $"ToolDuplo with ToolNr: {request.LocationId} and DuploNr: {request.DuploId} not found");
            }

            var validation = await ResolveAndVerifyFromLocationAsync(toolDuplo, request, cancellationToken);
            if (validation.IsError)
            {
                return validation.Errors;
            }

            toolDuplo.Mdate = DateTime.Now;
            toolDuplo.Muser = request.UserName;

            toolDuplo.PrevPlace = toolDuplo.CurPlace;
            // The previous position is captured before ApplyTransferTargetAsync overwrites CurLoc
            // and CurPlace. A CurLoc of 0 is recorded as a null PrevLoc. Example: CurLoc 15 with
            // CurPlace 8 gives PrevLoc 15 and PrevPlace 8.
            toolDuplo.PrevLoc = toolDuplo.CurLoc != 0 ? toolDuplo.CurLoc : null;

            var applyValidation = await ApplyTransferTargetAsync(toolDuplo, request, cancellationToken);
            if (applyValidation.IsError)
            {
                // Returning before SaveChangesAsync keeps the Prev and modification stamps set
                // above from being written in this call.
                return applyValidation;
            }

            await _wtDataContext.SaveChangesAsync(cancellationToken);

            return Result.Success;
        }, cancellationToken, ErrorType.Unexpected);
    }

    /// <summary>
    /// There are two checks. First, if the current place lies in a type 5 location, any job on that
    /// location's parent with status strictly between 50 and 70 blocks the transfer with a
    /// Conflict. Second, the source location to check depends on the request's target kind. A
    /// PlaceId target uses the parent of the current place's location. A LocationId target uses the
    /// current location's UpLocation. Example: a PlaceId target for a duplo with no current place
    /// skips the second check.
    /// </summary>
    private async Task<ErrorOr<Success>> ResolveAndVerifyFromLocationAsync(
        ToolDuplo toolDuplo,
        ToolDuploTransferDto request,
        CancellationToken cancellationToken)
    {
        // Place side validation: current place in a running job cannot be transferred.
        if (toolDuplo.CurPlaceNavigation is not null
            && toolDuplo.CurPlaceNavigation.Location.LocationTypeId == 5)
        {
            var parentJob = await _wtDataContext.Jobs
                .Where(x => x.MlocationId == toolDuplo.CurPlaceNavigation.Location.UpLocationId
                    && x.Status > 50
                    && x.Status < 70)
                .FirstOrDefaultAsync(cancellationToken);

            if (parentJob is not null)
            {
                return Error.Conflict(
                    description:
                        $"Tool {toolDuplo.ToolNr} duplo {toolDuplo.DuploNr} cannot be transferred "
                        + $"because it is used in job {parentJob.OrderNo} which is in progress, "
                        + $"location: {toolDuplo.CurPlaceNavigation.Location.Name}, "
                        + $"place {toolDuplo.CurPlaceNavigation.Name}");
            }
        }

        // From-location status validation.
        Location? fromLocation = null;
        if (request.PlaceId.HasValue && toolDuplo.CurPlaceNavigation is not null)
        {
            // GetUpLocationAsync fails when the current place's location has no parent, and that
            // failure stops the transfer.
            var upLocation = await GetUpLocationAsync(toolDuplo.CurPlaceNavigation, cancellationToken);
            if (upLocation.IsError)
            {
                return upLocation.Errors;
            }

            fromLocation = upLocation.Value;
        }
        else if (request.LocationId.HasValue && toolDuplo.CurLocNavigation?.UpLocation is not null)
        {
            fromLocation = toolDuplo.CurLocNavigation.UpLocation;
        }

        if (fromLocation is not null)
        {
            var locationStatus = await VerifyLocationStatus(
                70,
                $"Location {fromLocation.Name} has running job and cannot offload tool right now",
                fromLocation);

            if (locationStatus.IsError)
            {
                return locationStatus.Errors;
            }
        }

        return Result.Success;
    }

    /// <summary>
    /// LocationId takes precedence over PlaceId. With neither set, nothing is moved and only the
    /// Prev and modification fields change.
    /// </summary>
    private async Task<ErrorOr<Success>> ApplyTransferTargetAsync(
        ToolDuplo toolDuplo,
        ToolDuploTransferDto request,
        CancellationToken cancellationToken)
    {
        if (request.LocationId.HasValue)
        {
            var location = await _wtDataContext.Locations
                .AsNoTracking()
                .Include(x => x.UpLocation)
                .Where(x => x.LocationId == request.LocationId.Value)
                .FirstOrDefaultAsync(cancellationToken);

            if (location is null)
            {
                return Error.NotFound("General.NotFound", $"Target location is not found: {request.LocationId.Value}");
            }

            // CurLoc is set to the target before the type check, which may replace it for type 6
            // or return an error that keeps the caller from saving.
            toolDuplo.CurLoc = request.LocationId.Value;
            toolDuplo.CurPlace = null;

            var locationValidation = await ApplyLocationTypeTransferAsync(toolDuplo, location, cancellationToken);
            if (locationValidation.IsError)
            {
                return locationValidation;
            }
        }
        else if (request.PlaceId.HasValue)
        {
            // The ToolNr of a duplo already on the target place marks it occupied. When no duplo
            // is there, FirstOrDefault yields 0. A duplo that already sits on the target place
            // also counts, so moving it onto its own place gives a Conflict.
            var occupiedToolNr = await _wtDataContext.ToolDuplos
                .AsNoTracking()
                .Where(x => x.CurPlace == request.PlaceId.Value)
                .Select(x => x.ToolNr)
                .FirstOrDefaultAsync(cancellationToken);

            if (occupiedToolNr > 0)
            {
                return Error.Conflict("General.Conflict", $"Place is allocated with other duplo: {occupiedToolNr}");
            }

            var locationPlace = await _wtDataContext.LocationPlaces
                .AsNoTracking()
                .Include(x => x.Location)
                .Where(x => x.Id == request.PlaceId.Value)
                .FirstOrDefaultAsync(cancellationToken);

            if (locationPlace is null)
            {
                return Error.NotFound("General.NotFound", "Place is not found for transfer");
            }

            // The target place's location must have a parent with no job in the 50 to 70 status
            // range. A missing parent is reported as NotFound.
            var upLocation = await GetUpLocationAsync(locationPlace, cancellationToken);
            if (upLocation.IsError)
            {
                return upLocation.Errors;
            }

            var validation = await VerifyLocationStatus(
                70,
                $"Location {upLocation.Value.Name} has running job and cannot upload tool right now",
                upLocation.Value);

            if (validation.IsError)
            {
                return validation.Errors;
            }

            // Both ids come from the place, so CurLoc always matches the place's own location
            // after a place transfer.
            toolDuplo.CurPlace = locationPlace.Id;
            toolDuplo.CurLoc = locationPlace.LocationId;
        }

        return Result.Success;
    }

    /// <summary>
    /// Type 2 is accepted as-is. Type 5 is accepted after checking an active job on a type 3
    /// parent. Type 6 is redirected to its first child of type 5. Any other type is rejected.
    /// Example: target 30 of type 6 with child 31 of type 5 sets CurLoc to 31.
    /// </summary>
    private async Task<ErrorOr<Success>> ApplyLocationTypeTransferAsync(
        ToolDuplo toolDuplo,
        Location location,
        CancellationToken cancellationToken)
    {
        if (location.LocationTypeId == 2)
        {
            return Result.Success;
        }

        if (location.LocationTypeId == 5)
        {
            // Verify the parent location is not running an active job.
            if (location.UpLocation is { } upLocation
                && upLocation.LocationTypeId == 3)
            {
                var validation = await VerifyLocationStatus(
                    70,
                    $"Location {upLocation.Name} has running job and cannot upload tool right now",
                    upLocation);

                if (validation.IsError)
                {
                    return validation.Errors;
                }
            }

            return Result.Success;
        }

        if (location.LocationTypeId == 6)
        {
            var storageAreaId = await _wtDataContext.Locations
                .AsNoTracking()
                .Where(x => x.UpLocationId == location.LocationId
                    && x.LocationTypeId == 5)
                .Select(x => x.LocationId)
                .FirstOrDefaultAsync(cancellationToken);

            // FirstOrDefault on an int projection yields 0 when no child of type 5 exists, so 0
            // means not found.
            if (storageAreaId == 0)
            {
                return Error.NotFound("General.NotFound", $"Target location is not found: {location.LocationId}");
            }

            toolDuplo.CurLoc = storageAreaId;
            return Result.Success;
        }

        return Error.NotFound("General.NotFound", $"Location {location.LocationId} is not found or not a storage place");
    }

    /// <summary>
    /// Both callers load place.Location first. The pattern also fails cleanly when Location is null
    /// or has no UpLocationId. The parent comes back untracked, with AccountNrNavigation included.
    /// </summary>
    private async Task<ErrorOr<Location>> GetUpLocationAsync(LocationPlace place, CancellationToken token)
    {
        if (place is { Location.UpLocationId: { } })
        {
            int upLocationId = place.Location.UpLocationId!.Value;

            var upLocation = await _wtDataContext.Locations
                .AsNoTracking()
                .Include(x => x.AccountNrNavigation)
                .FirstOrDefaultAsync(x => x.LocationId == upLocationId, token);

            if (upLocation is null)
            {
                return Error.NotFound("General.NotFound", "UpLocation was not found");
            }

            return upLocation;
        }

        return Error.NotFound("General.NotFound", "UpLocation was not available/set");
    }

    /// <summary>
    /// Only jobs assigned directly to the given location are checked, not those of its descendants.
    /// The status must be greater than 50 and less than endpoint; every caller passes 70. A match
    /// returns a Validation error carrying msg.
    /// </summary>
    private async Task<ErrorOr<Success>> VerifyLocationStatus(int endpoint, string msg, Location location)
    {
        var hasActiveJob = await _wtDataContext.Jobs
            .AsNoTracking()
            .Where(x => x.MlocationId == location.LocationId && x.Status > 50 && x.Status < endpoint)
            .AnyAsync();

        return hasActiveJob
            ? Error.Validation(description: msg)
            : Result.Success;
    }
}
