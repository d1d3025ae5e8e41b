/*
 * Stores and runs configured external programs kept in the ExternalProcesses table. Create, update
 * and delete work on those rows by Id or by ProcessName. RunAsync and RunWithResultAsync first
 * look the row up by name through FindRunnableAsync, which rejects unknown or disabled entries,
 * then build a ProcessStartInfo from the row and start the program. RunAsync hands back the OS
 * process ID, which callers can later pass to Check to see whether it is still running.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using ErrorOr;
using LanriNor.Mobile.Service.Application.Dtos.ExternalProcess;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class ExternalProcessService(WTRmpDbContext dbContext) : IExternalProcessService
{
    /// <summary>
    /// The whole table is loaded untracked and then mapped to DTOs in memory.
    /// </summary>
    public async Task<ErrorOr<List<ExternalProcessDto>>> GetAsync(CancellationToken cancellationToken = default) =>
        (await dbContext.ExternalProcesses.AsNoTracking().ToListAsync(cancellationToken)).Select(ToDto).ToList();

    /// <summary>
    /// FindAsync looks in the change tracker first, then queries by primary key; no match gives
    /// NotFound.
    /// </summary>
    public async Task<ErrorOr<ExternalProcessDto>> GetAsync(int id, CancellationToken cancellationToken = default) =>
        await dbContext.ExternalProcesses.FindAsync([id], cancellationToken) is { } process ? ToDto(process) : NotFound(id);

    public async Task<ErrorOr<int>> CreateAsync(CreateExternalProcessDto externalProcess, CancellationToken cancellationToken = default)
    {
        // Apply fills a new entity from the DTO; process.Id is read after SaveChangesAsync, so it
        // holds whatever key the save assigned.
        var process = Apply(new ExternalProcess(), externalProcess);
        dbContext.ExternalProcesses.Add(process);
        await dbContext.SaveChangesAsync(cancellationToken);
        return process.Id;
    }

    public async Task<ErrorOr<Updated>> UpdateAsync(ExternalProcessDto externalProcess, CancellationToken cancellationToken = default)
    {
        // FindAsync returns a tracked entity, so the Apply changes below are detected and written
        // by SaveChangesAsync.
        if (await dbContext.ExternalProcesses.FindAsync([externalProcess.Id], cancellationToken) is not { } process)
        {
            return NotFound(externalProcess.Id);
        }

        // Every field is overwritten, including ProcessName and IsDisabled, so a partial DTO nulls
        // or resets the fields it leaves empty.
        Apply(process, externalProcess);
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Updated;
    }

    /// <summary>
    /// ExecuteDeleteAsync runs one DELETE in the database without loading or tracking rows and
    /// removes every row with that name; a count of 0 becomes NotFound.
    /// </summary>
    public async Task<ErrorOr<Deleted>> DeleteAsync(string processName, CancellationToken cancellationToken = default) =>
        await dbContext.ExternalProcesses.Where(x => x.ProcessName == processName).ExecuteDeleteAsync(cancellationToken) > 0
            ? Result.Deleted
            : NotFound(processName);

    public async Task<ErrorOr<Deleted>> DeleteBatchAsync(IEnumerable<int> ids, CancellationToken cancellationToken = default)
    {
        // ids.Contains is translated into an IN list; Deleted is returned even when no row
        // matched, including for an empty ids list.
        await dbContext.ExternalProcesses.Where(x => ids.Contains(x.Id)).ExecuteDeleteAsync(cancellationToken);
        return Result.Deleted;
    }

    public async Task<ErrorOr<Success>> IsExistAsync(string processName, CancellationToken cancellationToken = default) =>
        await dbContext.ExternalProcesses.AnyAsync(x => x.ProcessName == processName, cancellationToken) ? Result.Success : NotFound(processName);

    /// <summary>
    /// Then runs the lambda only when the lookup succeeded; disposing the Process frees only the
    /// handle object, and the started program keeps running under the returned ID.
    /// </summary>
    public async Task<ErrorOr<int>> RunAsync(RunExternalProcessDto request, CancellationToken cancellationToken = default) =>
        (await FindRunnableAsync(request.ProcessName, cancellationToken)).Then(process =>
        {
            using var started = Process.Start(CreateStartInfo(process, request.Arguments, false))!;
            return started.Id;
        });

    /// <summary>
    /// The program starts immediately, while ReadOutputAsync is only consumed when the caller
    /// enumerates it; the Process is disposed when that enumeration ends.
    /// </summary>
    public async Task<ErrorOr<IAsyncEnumerable<string>>> RunWithResultAsync(RunExternalProcessDto request, CancellationToken cancellationToken = default) =>
        (await FindRunnableAsync(request.ProcessName, cancellationToken))
            .Then(process => ReadOutputAsync(Process.Start(CreateStartInfo(process, request.Arguments, true))!, cancellationToken));

    /// <summary>
    /// Process.GetProcessById throws ArgumentException when no process has the ID, and an exited
    /// process also gives NotFound; Success only means some live process currently holds that ID.
    /// </summary>
    public ErrorOr<Success> Check(int processId)
    {
        try
        {
            using var process = Process.GetProcessById(processId);
            return process.HasExited ? NotFound(processId) : Result.Success;
        }
        catch (ArgumentException)
        {
            return NotFound(processId);
        }
    }

    /// <summary>
    /// The switch cases are checked in order: a missing row gives NotFound, a disabled row gives
    /// Conflict, and any other row is returned for starting.
    /// </summary>
    private async Task<ErrorOr<ExternalProcess>> FindRunnableAsync(string processName, CancellationToken cancellationToken) =>
        await dbContext.ExternalProcesses.AsNoTracking().FirstOrDefaultAsync(x => x.ProcessName == processName, cancellationToken) switch
        {
            null => NotFound(processName),
            { IsDisabled: true } => Error.Conflict("ExternalProcess.Disabled", $"External process '{processName}' is disabled."),
            var process => process
        };

    /// <summary>
    /// Arguments from the request win over the stored ones, and the fallback is used only when they
    /// are null: request null with stored "-a" runs "-a", but a request of "" runs with no
    /// arguments.
    /// </summary>
    private static ProcessStartInfo CreateStartInfo(ExternalProcess process, string? arguments, bool redirectOutput) =>
        new(process.ExecutableFile!, arguments ?? process.Arguments ?? string.Empty)
        {
            UseShellExecute = process.UseShellExecute && !redirectOutput,
            WorkingDirectory = process.WorkingDirectory ?? string.Empty,
            CreateNoWindow = process.HideWindow,
            WindowStyle = process.HideWindow ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal,
            RedirectStandardOutput = redirectOutput
        };

    /// <summary>
    /// [EnumeratorCancellation] joins the token given to GetAsyncEnumerator with this parameter, so
    /// either token stops the reading.
    /// </summary>
    private static async IAsyncEnumerable<string> ReadOutputAsync(Process process, [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        using (process)
        {
            // ReadLineAsync returns null once the program closes its standard output, which ends
            // the loop.
            while (await process.StandardOutput.ReadLineAsync(cancellationToken) is { } line)
            {
                yield return line;
            }
            // Waiting for exit before leaving the using block makes the Process dispose only after
            // the program has finished.
            await process.WaitForExitAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Returns the same instance so CreateAsync can fill and add the entity in one expression.
    /// </summary>
    private static ExternalProcess Apply(ExternalProcess process, CreateExternalProcessDto dto)
    {
        process.ProcessName = dto.ProcessName;
        process.ExecutableFile = dto.ExecutableFile;
        process.UseShellExecute = dto.UseShellExecute;
        process.Arguments = dto.Arguments;
        process.WorkingDirectory = dto.WorkingDirectory;
        process.HideWindow = dto.HideWindow;
        process.IsDisabled = dto.IsDisabled;
        return process;
    }

    /// <summary>
    /// The ! operators only silence nullable warnings; null columns still reach the DTO as null.
    /// </summary>
    private static ExternalProcessDto ToDto(ExternalProcess process) =>
        new(process.ProcessName!, process.ExecutableFile!, process.UseShellExecute, process.Arguments!, process.WorkingDirectory!, process.HideWindow, process.IsDisabled) { Id = process.Id };

    /// <summary>
    /// key is the numeric Id or the name, e.g. 7 gives "External process '7' not found."
    /// </summary>
    private static Error NotFound(object key) => Error.NotFound("ExternalProcess.NotFound", $"External process '{key}' not found.");
}
