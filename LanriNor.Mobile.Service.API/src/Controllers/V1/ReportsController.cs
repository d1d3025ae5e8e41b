/*
 * Exposes report generation over HTTP. Most endpoints pass a query to the report service through
 * GenerateReportAndGetOutputFileName, which moves the generated file into the temp report folder
 * under a new GUID name; endpoints then stream that file or return only its name. Transaction
 * reports go either straight to ITransactionReportService or through the template engine, trying a
 * user template, then a system template, then the transaction service as a last resort. Template
 * listing and the XLS link endpoint use the report service's own Result type and turn its error
 * text into ErrorOr errors for HandleError.
 */
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;
using ReportFileType = LanriNor.Mobile.Shared.Domain.Dtos.Reporting.ReportFileType;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

public sealed class ReportsController : ApiControllerBase
{
    private readonly ILogger<ReportsController> _logger;
    private readonly IReportService _reportService;

    public ReportsController(
        ILogger<ReportsController> logger,
        IReportService reportService)
    {
        _logger = logger;
        _reportService = reportService;
    }

    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(string))]
    [HttpPost("actions/xls")]
    public async Task<ActionResult> GenerateTransactionXls(
        [FromServices] ITransactionReportService transactionReportService,
        [FromBody] GenerateTransactionRequest generateTransactionReport,
        CancellationToken cancellationToken = default)
    {
        // The string the transaction service returns becomes the 200 response body unchanged.
        var result = await transactionReportService.GenerateTransactionReportAsync(generateTransactionReport, cancellationToken);
        return Ok(result);
    }

    [HttpPost("actions/xls/file")]
    public async Task<ActionResult> GenerateTransactionXlsFile(
        [FromServices] ITransactionReportService transactionReportService,
        [FromBody] GenerateTransactionRequest generateTransactionReport,
        CancellationToken cancellationToken = default)
    {
        // The service's string result is served directly as a physical file path.
        var fileName = await transactionReportService.GenerateTransactionReportAsync(generateTransactionReport, cancellationToken);
        return PhysicalFile(fileName, "application/pdf");
    }

    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(string))]
    [HttpPost("actions/report")]
    public async Task<ActionResult> GenerateTransactionReport(
        [FromServices] ITransactionReportService transactionReportService,
        [FromBody] GenerateTransactionRequest generateTransactionReport,
        CancellationToken cancellationToken = default)
    {
        // Any exception thrown along the three-step chain is logged and returned as a
        // General.Failure error carrying the exception message.
        try
        {
            // First attempt uses the user-level template; on success only the bare file name,
            // without the temp folder path, is kept. Ids are converted to int here and to long
            // again inside the helper.
            var fileName = GenerateReportAndGetOutputFileName(
                        new ReportQuery
                        {
                            SiteNr = generateTransactionReport.SiteNr,
                            Template = @"UserReport:6-Stock\Transactions\Transactions.mrt",
                            UserId = HttpContext.UserInfo().id,
                            ReportType = ReportFileType.Pdf,
                            Ids = generateTransactionReport.Ids.Select(x => Convert.ToInt32(x)).ToArray(),
                        },
                        ReportFileType.Pdf)
                    .Then(fileName => Path.GetFileName(fileName));

            // If the user template fails, the same request is retried with the system-level
            // template of the same path.
            if (fileName.IsError)
            {
                _logger.LogInformation("Fallback the system report");
                fileName = GenerateReportAndGetOutputFileName(
                        new ReportQuery
                        {
                            SiteNr = generateTransactionReport.SiteNr,
                            Template = @"SystemReport:6-Stock\Transactions\Transactions.mrt",
                            UserId = HttpContext.UserInfo().id,
                            ReportType = ReportFileType.Pdf,
                            Ids = generateTransactionReport.Ids.Select(x => Convert.ToInt32(x)).ToArray(),
                        },
                        ReportFileType.Pdf)
                    .Then(fileName => Path.GetFileName(fileName));
            }

            // When both template runs fail, the transaction service produces the result, returned
            // as 200.
            if (fileName.IsError)
            {
                var generateResult = await transactionReportService.GenerateTransactionReportAsync(generateTransactionReport, cancellationToken);
                return Ok(generateResult);
            }

            // Reached only with a successful file name from one of the two template runs.
            return HandleResult(fileName);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Generate transaction report failed");
            return HandleError(Error.Failure("General.Failure", ex.Message));
        }
    }

    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(string[]))]
    [ProducesResponseType(StatusCodes.Status500InternalServerError)]
    [HttpGet("{category}/templates")]
    public ActionResult GetTemplates(string category)
    {
        // The category string is passed through as given; on failure the service's error text is
        // embedded in the failure message.
        var reportTemplates = _reportService.GetReportTemplates(new GetReportTemplatesRequest
        {
            ReportCategory = category,
        });
        if (reportTemplates.IsOk())
        {
            return Ok(reportTemplates.Ok);
        }

        return HandleError(Error.Failure("General.Failure", $"Get report templates failed {reportTemplates.Error}"));
    }

    [HttpGet]
    public ActionResult GenerateReport([FromQuery] ReportQuery query)
    {
        // Streams the moved file; the content type uses the enum name as is, so a Pdf value gives
        // application/Pdf while the file extension is lowercased.
        return GenerateReportAndGetOutputFileName(query, query.ReportType)
            .Match(
                fileName => PhysicalFile(fileName, $"application/{query.ReportType}"),
                HandleErrors);
    }

    [Obsolete("Use GenerateReportForPost instead")]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("pdf/{fileName}")]
    public ActionResult GetPdfReport(string fileName)
    {
        // Returns an error for any file name; no file is read.
        return HandleError(Error.Unauthorized("General.Unauthorized", "File not found, id: " + fileName));
    }

    [Obsolete("Use GenerateReportForPost instead")]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("html/{fileName}")]
    public ActionResult GetHtmlReport(string fileName)
    {
        return HandleError(Error.Unauthorized("General.Unauthorized", "File not found, id: " + fileName));
    }

    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(string))]
    [HttpPost]
    public ActionResult GenerateReportForPost([FromQuery] ReportQuery query)
    {
        // Returns only the GUID file name, not the temp folder path.
        return GenerateReportAndGetOutputFileName(query, query.ReportType)
            .Match(
                fileName => Ok(Path.GetFileName(fileName)),
                HandleErrors);
    }

    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(string))]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpPost("actions/xls/fileLink")]
    public ActionResult GenerateTransactionXlsReport([FromBody] GenerateTransactionRequest request)
    {
        // Ids go straight into a system-template XLS request; the response carries only the file
        // name, and a failure becomes NotFound with the service's error text.
        var generate = GenerateTransactionXlsInner(request.SiteNr, request.Ids.ToArray());
        if (generate.IsOk())
        {
            return Ok(Path.GetFileName(generate.Ok.FileName));
        }

        return HandleError(Error.NotFound("General.NotFound", generate.Error));
    }

    private ErrorOr<string> GenerateReportAndGetOutputFileName(ReportQuery query, ReportFileType reportFileType)
    {
        // Only the user id and user name from the request's user info are used.
        var (id, _, _, username) = HttpContext.UserInfo();
        // The shared and IPC ReportFileType enums are converted by numeric value, so their members
        // must line up.
        var generateReport = _reportService.GenerateReport(new GenerateReportRequest()
            {
                SiteNr = query.SiteNr,
                Template = query.Template,
                Ids = query.Ids.Select(x => Convert.ToInt64(x)).ToArray(),
                UserId = id,
                UserName = username,
                Type = (Ipc.Interfaces.ReportFileType)query.ReportType
            });
        if (generateReport.IsOk())
        {
            // Note: to fix mono windows temp folder expose to web issue
            var output = Path.Combine(Shared.SysConsts.TempReportFolder, $"{Guid.NewGuid()}.{reportFileType.ToString().ToLower()}");
            // Moving removes the service's original file; the new path is the success value.
            System.IO.File.Move(generateReport.Ok.FileName, output);
            return output;
        }

        // The service's error text becomes the failure description.
        return Error.Failure("General.Failure", generateReport.Error);
    }

    /// <summary>
    /// Unlike GenerateReportAndGetOutputFileName, the result is not moved into the temp report
    /// folder, so callers get the service's own file name.
    /// </summary>
    private Shared.Result<GenerateReportResponse, string> GenerateTransactionXlsInner(int siteNr, long[] actionNrs)
    {
        var (id, _, _, username) = HttpContext.UserInfo();
        return _reportService.GenerateReport(new GenerateReportRequest()
        {
            SiteNr = siteNr,
            Template = ReportTemplate.MakeSystemReportTemplate(@"6-Stock\Transactions\Transactions.mrt"),
            Ids = actionNrs,
            UserId = id,
            UserName = username,
            Type = Ipc.Interfaces.ReportFileType.Xls,
            Location = @"root\6-Stock",
        });
    }
}
