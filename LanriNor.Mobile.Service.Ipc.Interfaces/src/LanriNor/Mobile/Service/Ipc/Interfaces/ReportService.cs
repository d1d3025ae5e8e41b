/*
 * Defines the report contract over IPC. One call lists template names for a category, and the
 * other generates a report file from a template and returns its file name. Template strings carry
 * a prefix that tells user templates from system ones.
 */
using System;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.Ipc.Interfaces
{
    public enum ReportFileType
    {
        Xls = 0,
        Pdf = 1,
        Html = 2
    }

    public static class ReportTemplate
    {
        public static readonly string UserReportPrefix = "UserReport";
        public static readonly string SystemReportPrefix = "SystemReport";

        /// <summary>
        /// Joins the prefix and the path with a colon, so the path "a/b.rpt" becomes
        /// "UserReport:a/b.rpt".
        /// </summary>
        public static string MakeUserReportTemplate(string path) => UserReportPrefix + ":" + path;
        public static string MakeSystemReportTemplate(string path) => SystemReportPrefix + ":" + path;
    }

    public class GetReportTemplatesRequest
    {
        public string ReportCategory { get; set; }
    }

    public class GenerateReportRequest
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int SiteNr { get; set; }

        /// <summary>
        /// When a caller leaves Location unset it is "root", and when it leaves Type unset the
        /// report is a Pdf.
        /// </summary>
        public string Location { get; set; } = "root";
        public string Template { get; set; }
        public ReportFileType Type { get; set; } = ReportFileType.Pdf;

        public long[] Ids { get; set; }
        public Guid? WTGUID { get; set; }
    }

    public class GenerateReportResponse
    {
        public string FileName { get; set; }
    }

    public interface IReportService
    {
        Result<string[], string> GetReportTemplates(GetReportTemplatesRequest req);
        Result<GenerateReportResponse, string> GenerateReport(GenerateReportRequest req);
    }
}
