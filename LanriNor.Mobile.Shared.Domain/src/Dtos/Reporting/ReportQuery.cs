namespace LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

/// <summary>
/// Report request sent in the query string (SiteNr, Template, UserId, ReportType and one Ids entry
/// per id).
/// </summary>
public class ReportQuery
{
    public int SiteNr { get; set; }

    public string? Template { get; set; }

    public int UserId { get; set; }

    public int[] Ids { get; set; } = [];

    public ReportFileType ReportType { get; set; } = ReportFileType.Pdf;
}
