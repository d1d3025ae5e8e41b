/*
 * Declares report calls: transaction spreadsheets as a string or as bytes, template names by
 * category, and report rendering to bytes, each wrapped in ErrorOr.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IReportsApi
{
    Task<ErrorOr<string>> GenerateTransactionXls(GenerateTransactionRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same request type as GenerateTransactionXls but returns the file content as bytes
    /// instead of a string.
    /// </summary>
    Task<ErrorOr<byte[]>> GenerateTransactionXlsFile(GenerateTransactionRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<ICollection<string>>> GetTemplatesAsync(string category,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<byte[]>> GenerateReportAsync(ReportQuery query, CancellationToken cancellationToken = default);

    /// <summary>
    /// Both obsolete calls take a file name; the attribute only raises a compiler warning that
    /// points callers to GenerateReportAsync and its ReportQuery.
    /// </summary>
    [Obsolete("Use GenerateReportAsync instead")]
    Task<ErrorOr<byte[]>> GetPdfReport(string fileName, CancellationToken cancellationToken = default);

    [Obsolete("Use GenerateReportAsync instead")]
    Task<ErrorOr<byte[]>> GetHtmlReport(string fileName, CancellationToken cancellationToken = default);
}
