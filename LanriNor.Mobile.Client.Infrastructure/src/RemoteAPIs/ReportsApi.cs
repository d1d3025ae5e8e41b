/*
 * Wraps the server's Reports controller. Each method checks its argument, builds a URL under the
 * Reports base address with Flurl and hands it to the shared IApiHttpService, returning the result
 * as ErrorOr. A null request, blank id or blank file name becomes a Failure error before any
 * network call. Errors from the HTTP service pass through unchanged. Methods that download
 * documents ask the service for a Stream, copy it into a byte array and dispose it. No state is
 * kept between calls apart from the injected service.
 */
#region Using

using ErrorOr;
using Flurl;
using System.Net.Http.Headers;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

#endregion

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

/// <summary>
/// Reports controller API class
/// </summary>
/// <seealso cref="LanriNor.Mobile.Client.Infrastructure.RemoteAPIs.RemoteApiBase" />
/// <seealso cref="LanriNor.Mobile.Client.Application.Features.RemoteApis.IReportsApi" />
/// <remarks>
/// Reports controller API class
/// </remarks>
internal class ReportsApi(IApiHttpService apiHttpService) : RemoteApiBase(apiHttpService), IReportsApi
{
    /// <summary>
    /// Path segment that every URL in this class starts from, passed to GetUrl.
    /// </summary>
    private const string ReportsControllerName = "Reports";

    /// <summary>
    /// Posts the request to Reports/Actions/Xls and returns the server's string reply; unlike
    /// GenerateTransactionXlsFile it does not receive file contents.
    /// </summary>
    public async Task<ErrorOr<string>> GenerateTransactionXls(GenerateTransactionRequest request, CancellationToken cancellationToken = default)
    {
        // A null request becomes a Failure error here, so the HTTP service is not called with a
        // null body.
        if (request is null)
        {
            return Error.Failure(description: "request is null.");
        }

        return await ApiHttpService.PostAsync<GenerateTransactionRequest, string>(GetUrl(ReportsControllerName)
                                                                                      .AppendPathSegments(["Actions", "Xls"])
                                                                                      .ToUri(),
                                                                                  request,
                                                                                  cancellationToken);
    }

    /// <summary>
    /// Posts the request to Reports/Actions/Xls/File and returns the file's bytes.
    /// </summary>
    public async Task<ErrorOr<byte[]>> GenerateTransactionXlsFile(GenerateTransactionRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            return Error.Failure(description: "request is null.");
        }

        var response = await ApiHttpService.PostAsync<GenerateTransactionRequest, Stream>(GetUrl(ReportsControllerName)
                                                                 .AppendPathSegments(["Actions", "Xls", "File"])
                                                                 .ToUri(),
                                                             request,
                                                             cancellationToken);

        if (response.IsError)
        {
            // The error list is returned as is; the implicit conversion to ErrorOr<byte[]> keeps
            // every error from the service.
            return response.Errors;
        }

        // The cast expects the service to return a MemoryStream and throws InvalidCastException
        // for any other Stream type; await using disposes the stream once its bytes are copied.
        await using var ms = (MemoryStream)response.Value;
        // ToArray copies the whole buffer whatever the current Position, so no rewind is needed
        // first.
        return ms.ToArray();
    }

    /// <summary>
    /// Lists template names from Reports/{category}/Templates, so category Sales gives
    /// Reports/Sales/Templates; category is used without any check.
    /// </summary>
    public async Task<ErrorOr<ICollection<string>>> GetTemplatesAsync(string category, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<ICollection<string>>(GetUrl(ReportsControllerName)
                                                                      .AppendPathSegments([category, "Templates"])
                                                                      .ToUri(),
                                                                  cancellationToken);
    }

    public async Task<ErrorOr<byte[]>> GenerateReportAsync(ReportQuery query, CancellationToken cancellationToken = default)
    {
        if (query is null)
        {
            return Error.Failure(description: "ReportQuery is null.");
        }

        // AppendReportGeneratorUriString turns the query into the rest of the URL; the response is
        // checked, cast and copied the same way as in GenerateTransactionXlsFile.
        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(ReportsControllerName).AppendReportGeneratorUriString(query).ToUri(), cancellationToken);

        if (response.IsError)
        {
            return response.Errors;
        }

        await using var ms = (MemoryStream)response.Value;
        return ms.ToArray();
    }

    public async Task<ErrorOr<Success>> DeleteEntryAsync(string guid, CancellationToken cancellationToken = default)
    {
        // Null, empty and whitespace-only ids all fail here without a request; a valid id becomes
        // the single segment in Reports/{guid}.
        if (string.IsNullOrWhiteSpace(guid))
        {
            return Error.Failure(description: "guid is null.");
        }

        return await ApiHttpService.DeleteAsync<Success>(GetUrl(ReportsControllerName)
                                                             .AppendPathSegments([guid])
                                                             .ToUri(),
                                                         cancellationToken);
    }

    /// <summary>
    /// Fetches Reports/Pdf/{fileName} as bytes; GetHtmlReport follows the same steps with an Html
    /// segment instead.
    /// </summary>
    public async Task<ErrorOr<byte[]>> GetPdfReport(string fileName, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return Error.Failure(description: "fileName is empty or null.");
        }

        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(ReportsControllerName).AppendPathSegments(["Pdf", fileName]).ToUri(), cancellationToken);
        if (response.IsError)
        {
            return response.Errors;
        }

        await using var ms = (MemoryStream)response.Value;
        return ms.ToArray();
    }

    public async Task<ErrorOr<byte[]>> GetHtmlReport(string fileName, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return Error.Failure(description: "fileName is empty or null.");
        }

        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(ReportsControllerName).AppendPathSegments(["Html", fileName]).ToUri(), cancellationToken);
        if (response.IsError)
        {
            return response.Errors;
        }

        await using var ms = (MemoryStream)response.Value;
        return ms.ToArray();
    }
}
