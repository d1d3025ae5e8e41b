using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Creates a transaction report based on the given criteria.
/// </summary>
public interface ITransactionReportService
{
    /// <summary>
    /// Generates transaction report and saves the result in a excel file.
    /// </summary>
    /// <param name="generateTransactionReport">The creation parameter.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the excel file path.</returns>
    Task<string> GenerateTransactionReportAsync(GenerateTransactionRequest generateTransactionReport, CancellationToken cancellationToken = default);
}
