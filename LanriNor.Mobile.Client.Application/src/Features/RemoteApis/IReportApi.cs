/*
 * Declares asynchronous calls to a remote reporting service for transaction spreadsheets, template
 * lists and PDF or HTML reports. Each returns an ErrorOr holding either the value or errors, and
 * takes an optional cancellation token.
 */
using ErrorOr;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IReportApi
{
    /// <summary>
    /// Takes the same request as the file variant below, but yields a string rather than bytes.
    /// </summary>
    Task<ErrorOr<string>> GenerateTransactionXls(GenerateTransactionRequest request, CancellationToken cancellationToken = new CancellationToken());
    Task<ErrorOr<byte[]>> GenerateTransactionXlsFile(GenerateTransactionRequest request, CancellationToken cancellationToken = new CancellationToken());
    Task<ErrorOr<ICollection<string>>> GetTemplatesAsync(string category, CancellationToken cancellationToken = new CancellationToken());
    Task<ErrorOr<byte[]>> GenerateReportAsync(ReportQuery query, CancellationToken cancellationToken = new CancellationToken());
    Task<ErrorOr<byte[]>> GetPdfReport(string fileName, CancellationToken cancellationToken = new CancellationToken());
    Task<ErrorOr<byte[]>> GetHtmlReport(string fileName, CancellationToken cancellationToken = new CancellationToken());

}
