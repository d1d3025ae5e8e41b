namespace LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

/// <summary>
/// Same names and values as the IPC interface's ReportFileType, so a cast converts between them.
/// </summary>
public enum ReportFileType
{
    Xls = 0,
    Pdf = 1,
    Html = 2
}
