/*
 * Reads, edits and deletes jobs through the EF Core context and advances a job through its
 * numbered status steps. GetJobs composes a no-tracking query filtered by a location subtree, the
 * latest RC folder state and NC folder numbers, then hands it to the OData options.
 * GotoNextStepAsync loads a tracked job and checks, in order, the expected step, the user right,
 * step legality, other in-progress jobs on the location and, for step 60, mounted tools. Only then
 * does it stamp the step user and date and save. A second save follows to reduce tool life when
 * the new status is 70.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Dtos;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;
using Job = LanriNor.Mobile.Shared.Domain.Entities.Data.Job;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class JobRepository : IJobRepository
{
    private readonly ILogger<JobRepository> _logger;
    /// <summary>
    /// Entities loaded through this context without AsNoTracking are tracked, so assigning their
    /// properties and calling SaveChangesAsync persists the change.
    /// </summary>
    private readonly WTDataDbContext _wtDataContext;
    /// <summary>
    /// Used only for the per-step write-right check in GotoNextStepAsync.
    /// </summary>
    private readonly IHttpContextAccessor _httpContextAccessor;

    public JobRepository(
        ILogger<JobRepository> logger,
        WTDataDbContext wtDataContext,
        IHttpContextAccessor httpContextAccessor)
    {
        _logger = logger;
        _wtDataContext = wtDataContext;
        _httpContextAccessor = httpContextAccessor;
    }

    public ODataResult GetJobs(ODataQueryOptions<Job> options, JobDto jobsRequest)
    {
        // A null list becomes empty, which switches off the NC folder filter below; the cast to
        // int? lets Contains compare against the nullable NCfolderNr column.
        var ncFolderNrs = jobsRequest.NCFolderNrs == null
            ? []
            : jobsRequest.NCFolderNrs.Select(x => (int?)x).ToList();
        // Holds the given location plus all of its descendants; when no LocationId is sent the
        // list is empty and no location filter applies.
        var locationIds = jobsRequest.LocationId.HasValue
            ? GetLocationIds(jobsRequest.LocationId.Value)
            : [];

        // When RCState is set, only the Rcncfolder row with the latest ChangeDate decides the
        // match, and jobs without an NC folder are excluded.
        var jobsQuery = _wtDataContext.Jobs
            .Include(x => x.NcfolderNrNavigation.Rcncfolders)
            .Where(x => locationIds.Count == 0 || locationIds.Contains(x.MlocationId))
            .Where(x =>
                (jobsRequest.RCState == null || (x.NcfolderNrNavigation != null &&
                (x.NcfolderNrNavigation.Rcncfolders
                    .OrderByDescending(x => x.ChangeDate).FirstOrDefault().ChangeToState == jobsRequest.RCState)))
            )
            .Where(x => !ncFolderNrs.Any() || ncFolderNrs.Contains(x.NCfolderNr))
            .AsNoTracking();

        // Filters here are applied before whatever the OData options add on top.
        return options.Query(jobsQuery);
    }

    /// <summary>
    /// Returns the query unexecuted so callers can still compose or project it before it runs.
    /// </summary>
    public IQueryable<Job> GetJob(int id)
    {
        return _wtDataContext.Jobs
            .AsNoTracking()
            .Where(x => x.Id == id);
    }

    /// <summary>
    /// The job is loaded with tracking so the four assignments below are written by
    /// SaveChangesAsync; Mdate is stamped with local time.
    /// </summary>
    public async Task<ErrorOr<Success>> UpdateJobAsync(int id, JobUpdateRequest request, string userName, CancellationToken cancellationToken = default)
    {
        var job = await _wtDataContext.Jobs.FirstOrDefaultAsync(x => x.Id == id, cancellationToken);
        if (job is null)
            return Error.NotFound("General.NotFound", "Job is not found");

        job.Qty = request.Qty;
        job.Rem = request.Rem;
        job.Mdate = DateTime.Now;
        job.Muser = userName;

        await _wtDataContext.SaveChangesAsync(cancellationToken);

        return Result.Success;
    }

    public async Task<ErrorOr<Deleted>> DeleteJobAsync(int id, CancellationToken cancellationToken = default)
    {
        var job = await _wtDataContext.Jobs.FirstOrDefaultAsync(x => x.Id == id, cancellationToken);
        if (job is null)
            return Error.NotFound("General.NotFound", "Job is not found");

        _wtDataContext.Jobs.Remove(job);

        await _wtDataContext.SaveChangesAsync(cancellationToken);

        return Result.Deleted;
    }

    /// <summary>
    /// Example: for a job at status 50, the caller must pass currentStep 50, the user needs the
    /// right named PCS_JC50_W, and JobSteps supplies the next step. Every check runs before any
    /// field is changed, so a rejected request leaves the job unsaved.
    /// </summary>
    public async Task<ErrorOr<int>> GotoNextStepAsync(int jobId, int currentStep, string userName, CancellationToken cancellationToken = default)
    {
        var job = await LoadJobAsync(jobId, cancellationToken);
        if (job is null)
            return Error.NotFound("General.NotFound", "Job is not found");

        if (job.Status != currentStep)
            return Error.Validation("General.Validation", $"Job status {job.Status} does not match current step {currentStep}");
        // Status 80 is rejected outright, so a job at that status cannot move on.
        if (job.Status == 80)
            return Error.Failure("General.Failure", $"Go to next step {job.Status} is not supported for this job");

        var locationName = job.Mlocation?.Name ?? string.Empty;
        // With no location or job master the type defaults to 4; ValidateJobStep later rejects
        // those cases for most target steps.
        var jobType = job.Mlocation?.JobMaster?.JobType ?? (short)4;
        // Enum.Parse throws if no WtRight member has the built name, so a status without a
        // matching right ends in an exception rather than an error result.
        if (!_httpContextAccessor.HttpContext.HasAllRights(Enum.Parse<WtRight>($"PCS_JC{job.Status:D2}_W")))
            return Error.Validation("General.Validation", $"No user rights to go to the next step.");

        var nextStep = JobSteps.GetNextSteps(jobType, job.Status);
        if (_logger.IsEnabled(LogLevel.Information))
            _logger.LogInformation("User {UserName} trying to make job go to step {NextStep}", userName, nextStep);

        var validateStepResult = ValidateJobStep(job, job.Status, nextStep);
        if (validateStepResult.IsError)
            return validateStepResult.Errors;

        var checkOtherResult = await CheckOtherJobInProgressAsync(job, jobId, nextStep, locationName, cancellationToken);
        if (checkOtherResult.IsError)
            return checkOtherResult.Errors;

        if (nextStep == 60)
        {
            var checkToolsResult = await CheckStep60ToolsAsync(job, locationName, cancellationToken);
            if (checkToolsResult.IsError)
                return checkToolsResult.Errors;
        }

        // Stamps the user and date for the target step, which must be known before Status is
        // overwritten.
        SetStatusValue(job, nextStep, userName);
        job.Status = nextStep;

        await _wtDataContext.SaveChangesAsync(cancellationToken);

        // Runs after the status save so it sees the new status; if it fails, the status change is
        // already stored.
        await ReduceToolDuploLifeAsync(job, cancellationToken);

        return job.Status;
    }

    /// <summary>
    /// Tracked load; ToolCart.Children feeds the tool cart section check and Mlocation.JobMaster
    /// feeds the job type and validation.
    /// </summary>
    private Task<Job?> LoadJobAsync(int jobId, CancellationToken cancellationToken) =>
        _wtDataContext.Jobs
            .Include(x => x.ToolCart.Children)
            .Include(x => x.Mlocation.JobMaster)
            .FirstOrDefaultAsync(x => x.Id == jobId, cancellationToken);

    /// <summary>
    /// Only target steps above 50 are checked. Another job on the same location whose status lies
    /// between 51 and 79 blocks the move, so a job cannot go to 60 while a different one there sits
    /// at 70.
    /// </summary>
    private async Task<ErrorOr<Success>> CheckOtherJobInProgressAsync(Job job, int jobId, int nextStep, string locationName, CancellationToken cancellationToken)
    {
        if (nextStep <= 50)
            return Result.Success;

        var otherJobInProgress = await _wtDataContext.Jobs
            .AsNoTracking()
            .Where(x => x.MlocationId == job.MlocationId && x.Status > 50 && x.Status < 80 && x.Id != jobId)
            .AnyAsync(cancellationToken);

        if (otherJobInProgress)
            return Error.Validation("General.Validation", $"Other job is in progress on the same machine location: {job.MlocationId} {locationName}");

        return Result.Success;
    }

    /// <summary>
    /// Each duplo used by the job loses OperatingTime divided by Time of its tool list entry; for
    /// example, 15 over 60 takes 0.25 off, and a life of 0.1 is clamped to 0.
    /// </summary>
    private async Task ReduceToolDuploLifeAsync(Job job, CancellationToken cancellationToken)
    {
        if (job.Status != 70)
            return;

        var duplos = await _wtDataContext.JobDuplos
            .Include(x => x.ToolListToolNavigation)
            .Include(x => x.Duplo)
            .Where(x => x.JobId == job.Id && x.ToolListTool != null && x.DuploId > 0)
            .ToListAsync(cancellationToken);

        foreach (var t in duplos)
        {
            // A zero Time yields no reduction instead of a division by zero.
            var factor = Math.Abs(t.ToolListToolNavigation.Time) <= float.Epsilon
                ? 0f
                : t.ToolListToolNavigation.OperatingTime / t.ToolListToolNavigation.Time;
            t.Duplo.ToolLife = Math.Max(0f, t.Duplo.ToolLife - factor);
        }

        await _wtDataContext.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Checks that the tool numbers mounted on the machine cover the tool list as a multiset;
    /// duplos count as mounted when the parent of their current place's location is the machine
    /// location.
    /// </summary>
    private async Task<ErrorOr<Success>> CheckStep60ToolsAsync(Job job, string locationName, CancellationToken cancellationToken)
    {
        if (job.ToolListNr == null || job.MlocationId == null)
            return Result.Success;

        var toolListNr = (int)job.ToolListNr;

        var requiredToolNrs = await _wtDataContext.ToolLists
            .AsNoTracking()
            .Where(x => x.ToolListNr == toolListNr)
            .Select(x => x.ToolNr)
            .ToListAsync(cancellationToken);

        var mountedToolNrs = await _wtDataContext.ToolDuplos
            .AsNoTracking()
            .Where(x => x.CurPlaceNavigation.Location.UpLocationId == job.MlocationId && x.ToolNr != null)
            .Select(x => x.ToolNr.Value)
            .ToListAsync(cancellationToken);

        // Cheap early rejection; the per-number counts below still decide the remaining cases.
        if (requiredToolNrs.Count > mountedToolNrs.Count)
            return Error.Validation("General.Validation", "Not all tools required by the job are mount on machine: " + locationName);

        var groupedToolLists = requiredToolNrs
            .GroupBy(nr => nr)
            .ToDictionary(g => g.Key, g => g.Count());

        var groupedToolDuplos = mountedToolNrs
            .GroupBy(nr => nr)
            .ToDictionary(g => g.Key, g => g.Count());

        // Example: required [5,5,7] against mounted [5,7,9] gives 2 needed but 1 mounted for tool
        // 5, so this fails.
        if (groupedToolLists.Any(kv => !groupedToolDuplos.TryGetValue(kv.Key, out int value) || kv.Value > value))
            return Error.Validation("General.Validation", "Not all tools required by the job are mount on machine: " + locationName);

        return Result.Success;
    }

    /// <summary>
    /// Returns the first failing rule. Tool list and tool cart requirements apply only to job types
    /// other than StatusJob and only for target steps 30 and above. Only an empty OrderNo is
    /// rejected; a null one passes.
    /// </summary>
    private static ErrorOr<Success> ValidateJobStep(Job job, int currentStep, int nextStep)
    {
        if (job.Mlocation == null && nextStep >= 30)
            return Error.Validation("General.Validation", $"Job location is not defined");
        if (string.Empty.Equals(job.OrderNo) && nextStep > 10)
            return Error.Validation("General.Validation", $"Job order number is not defined");
        if (job.Mlocation != null && job.Mlocation.JobMaster == null)
            return Error.Validation("General.Validation", $"Job master is not assigned to selected machine type");

        JtNrTypes jobType = JtNrTypes.StatusJob;
        if (job.Mlocation?.JobMaster != null)
            jobType = (JtNrTypes)job.Mlocation.JobMaster.JobType;
        if (jobType != JtNrTypes.StatusJob && nextStep >= 30 && job.ToolListNr == null)
            return Error.Validation("General.Validation", $"No tool list is assigned");
        if (jobType != JtNrTypes.StatusJob && nextStep >= 30 && job.ToolCartId == null)
            return Error.Validation("General.Validation", $"No tool cart is assigned");
        if (jobType != JtNrTypes.StatusJob && nextStep >= 30 && !TryGetFirstToolCartSectionId(job.ToolCart, out var _))
            return Error.Validation("General.Validation", $"No tool cart is assigned or no section of it");
        if (!JobSteps.IsLegal((short)jobType, currentStep, nextStep))
            return Error.Validation("General.Validation", $"Job step change from {currentStep} to {nextStep} does not exist for job type {jobType}");

        return Result.Success;
    }

    /// <summary>
    /// Takes the first child in the order the loaded collection yields; a cart with no children
    /// counts as missing.
    /// </summary>
    private static bool TryGetFirstToolCartSectionId(Location? toolCart, out int foundToolCartSectionId)
    {
        var foundToolCartSectionIdOrNull = toolCart?.Children.FirstOrDefault()?.LocationId;
        foundToolCartSectionId = foundToolCartSectionIdOrNull ?? default;
        return foundToolCartSectionIdOrNull.HasValue;
    }

    /// <summary>
    /// Steps outside 0, 10 … 80 leave every stamp field unchanged.
    /// </summary>
    private static void SetStatusValue(Job job, int step, string userName)
    {
        switch (step)
        {
            case 0: job.S00user = userName; job.S00date = DateTime.Now; break;
            case 10: job.S10user = userName; job.S10date = DateTime.Now; break;
            case 20: job.S20user = userName; job.S20date = DateTime.Now; break;
            case 30: job.S30user = userName; job.S30date = DateTime.Now; break;
            case 40: job.S40user = userName; job.S40date = DateTime.Now; break;
            case 50: job.S50user = userName; job.S50date = DateTime.Now; break;
            case 60: job.S60user = userName; job.S60date = DateTime.Now; break;
            case 70: job.S70user = userName; job.S70date = DateTime.Now; break;
            case 80: job.S80user = userName; job.S80date = DateTime.Now; break;
            default: return;
        }
    }

    /// <summary>
    /// Builds the list recursively, one query per node, and excludes a location that is its own
    /// parent. Children are added both directly and again at the head of their own subtree, so for
    /// 1 with children 2 and 3, and 4 under 2, the result is [1,2,3,2,4,4,3]. The repeats do not
    /// change the Contains filter.
    /// </summary>
    private List<int?> GetLocationIds(int id)
    {
        var upLocationIds = _wtDataContext.Locations
            .Where(x => x.LocationId != id && x.UpLocationId == id)
            .Select(x => x.LocationId)
            .ToList();
        var result = new List<int?> { id };
        upLocationIds.ForEach(i => result.Add(i));
        foreach (var upLocationId in upLocationIds)
        {
            result.AddRange(GetLocationIds(upLocationId));
        }
        return result;
    }
}
