/*
 * Serves the report calls by handing each request to ReportUtil together with the server settings,
 * the logger and the data provider. Both public methods wrap the work in a try block, log any
 * exception and return its message as the error side of a Result instead of throwing.
 * GetUserReportDirFromWTDb goes along as a delegate, so ReportUtil decides whether and when the
 * database is asked for the user report folder.
 */
using System;
using System.Data;
using System.IO;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using GalviDex.Base;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Service.Ipc.Server.Settings;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.Ipc.Server.Services
{
    internal class ReportService : IReportService
    {
        private readonly ILogger<ReportService> _logger;
        private readonly ServerMainSettings _serverMainSettings;
        private readonly WTDataProvider _dataProvider;

        public ReportService(ILogger<ReportService> logger, IOptions<ServerMainSettings> serverMainSettings, WTDataProvider dataProvider)
        {
            _logger = logger;
            _serverMainSettings = serverMainSettings.Value;
            _dataProvider = dataProvider;
        }

        public Result<string[], string> GetReportTemplates(GetReportTemplatesRequest req)
        {
            try
            {
                return Result<string[], string>.OfOk(ReportUtil.GetReportTemplates(_serverMainSettings, _logger, req.ReportCategory, GetUserReportDirFromWTDb));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Get report templates failed");
                return Result<string[], string>.OfError(e.Message);
            }
        }

        public Result<GenerateReportResponse, string> GenerateReport(GenerateReportRequest req)
        {
            try
            {
                // The name of req.Type, lowercased, becomes the file extension, so an enum member
                // named Pdf gives "pdf"; the request's WTGUID travels as Guid.
                var fileName = ReportUtil.GenerateReport(new GenerateReportTask
                {
                    Logger = _logger,
                    ServerMainSettings = _serverMainSettings,
                    WTDataProvider = _dataProvider,
                    GetUserReportDirFromWTDb = GetUserReportDirFromWTDb,
                    SiteNr = req.SiteNr,
                    ReportTemplate = req.Template,
                    Ids = req.Ids,
                    UserId = req.UserId,
                    UserName = req.UserName,
                    FileExtension = req.Type.ToString().ToLower(),
                    Location = req.Location,
                    Guid = req.WTGUID,
                });
                // The name ReportUtil returns is made absolute against the process's current
                // directory, so a relative path reaches the caller as a full one.
                return Result<GenerateReportResponse, string>.OfOk(new GenerateReportResponse { FileName = Path.GetFullPath(fileName) });
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Generate report failed");
                return Result<GenerateReportResponse, string>.OfError(e.Message);
            }
        }

        /// <summary>
        /// The DataPaths row DefUserReports, as the service reads it.
        /// </summary>
        private string GetUserReportDirFromWTDb()
        {
            // Looks up the DataPaths row whose DPName equals the DefUserReports constant, which is
            // bound as a string parameter instead of being written into the SQL text.
            using (var dataSet = _dataProvider.OpenDataset("SELECT DataPath FROM DataPaths WHERE DPName = @DPName",
                       new[] { new QueryParametersDefinition("@DPName", null, DbType.String, 50, DataPathsConsts.DP_NAME_DEF_USER_REPORTS, false) }))
            {
                // No matching row gives an empty string rather than an error, and the using block
                // disposes the dataset once the value has been read.
                return dataSet.IsEmpty() ? string.Empty : dataSet.GetFieldValue<string>("DataPath");
            }
        }
    }
}
