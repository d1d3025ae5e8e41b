/*
 * Turns a Job entity into a list row. ToViewModel keeps the job itself in Entity and copies
 * quantity, remark, dates and users. It looks up the step caption, tool list ident, NC folder name
 * and a one-letter revision code through the job's navigation properties. Missing optional numbers
 * become 0, and missing names or users become empty strings.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Components;

public class JobsViewModel {
    public string JobName { get; set; } = string.Empty;
    public string Details { get; set; } = string.Empty;
    public string JobStep { get; set; } = string.Empty;
    public string Revision { get; set; } = string.Empty;
    public string Rem { get; set; } = string.Empty;
    public string ToolListName { get; set; } = string.Empty;
    public string NcFolderName { get; set; } = string.Empty;
    public string RecordedBy { get; set; } = string.Empty;
    public string ModifiedBy { get; set; } = string.Empty;
    public Job? Entity { get; set; }
    public int Id { get; set; }
    public int Qty { get; set; }
    public int ToolListNr { get; set; }
    public int NcFolderNr { get; set; }
    public DateTime? ProductionStart { get; set; }
    public DateTime? ProductionEnd { get; set; }
    public DateTime Recorded { get; set; }
    public DateTime Modified { get; set; }
}
public static class JobExtensions {
    /// <summary>
    /// Maps the NC folder's NcfolderStatusNr to a letter. A status outside 0 to 3 has no entry, and
    /// so does a job without a loaded NC folder; either case leaves Revision empty.
    /// </summary>
    private static readonly Dictionary<int, string> RevisionToShortcut = new() { { 0, "E" }, { 1, "R" }, { 2, "L" }, { 3, "A" } };
    /// <summary>
    /// StatusNavigation is read without a null check, so it must be loaded before the call. JobStep
    /// joins "D", the status number and its caption, so status 2 with caption "Cut" gives "D2 Cut".
    /// Details is always "--".
    /// </summary>
    public static JobsViewModel ToViewModel(this Job job) {
        return new JobsViewModel {
            Entity = job,
Id = job.Id,
JobName = job.OrderNo,
Details = "--",
JobStep = $"D{job.Status} {job.StatusNavigation.Caption}",
Revision = job.NcfolderNrNavigation != null && RevisionToShortcut.TryGetValue(job.NcfolderNrNavigation.NcfolderStatusNr, out var shortcut) ? shortcut : string.Empty,
        Qty = job.Qty,
Rem = job.Rem,
            ToolListNr = job.ToolListNr ?? 0,
            ToolListName = job.ToolListNr ==null ? string.Empty : job.ToolListNrNavigation?.Ident ?? string.Empty,
            NcFolderNr = job.NCfolderNr ?? 0,
            NcFolderName = job.NCfolderNr == null ? string.Empty : job.NcfolderNrNavigation?.Name ?? string.Empty,
            ProductionStart = job.PrepDate,
            ProductionEnd = job.EndDate,
            Recorded = job.Gdate,
            RecordedBy = job.Guser ?? string.Empty,
            Modified = job.Mdate,
            ModifiedBy = job.Muser ?? string.Empty
        };
    }
}
