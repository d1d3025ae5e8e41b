/*
 * Wraps the server's report endpoints for the mobile client by building a URL from the Reports
 * controller and sending it through the shared ApiHttpService. Every method returns an ErrorOr
 * result, so a failure from the HTTP layer is passed back as a value rather than thrown. Methods
 * that download files ask for a Stream, cast it to MemoryStream and copy it into a byte array.
 * Argument checks run before any request, so invalid input never reaches the network.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

internal class ReportApi : RemoteApiBase, IReportApi
{
    /// <summary>
    /// First path segment of every URL built in this class; the other segments are appended after
    /// it.
    /// </summary>
    private const string ReportsControllerName = "Reports";

    public ReportApi(IApiHttpService apiHttpService) : base(apiHttpService)
    {
    }

    /// <summary>
    /// The string body from the server is returned as is; because the response already has the type
    /// ErrorOr&lt;string&gt;, both success and error pass straight through.
    /// </summary>
    public async Task<ErrorOr<string>> GenerateTransactionXls(GenerateTransactionRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            return Error.Failure("General.Failure", "request is null.");
        }

        var response = await ApiHttpService.PostAsync<GenerateTransactionRequest, string>(GetUrl(ReportsControllerName)
            .AppendPathSegments("Actions", "Xls")
            .ToUri(), request, cancellationToken);

        return response;
    }

    public async Task<ErrorOr<byte[]>> GenerateTransactionXlsFile(GenerateTransactionRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            return Error.Failure("General.Failure", "request is null.");
        }

        var response = await ApiHttpService.PostAsync<GenerateTransactionRequest, Stream>(GetUrl(ReportsControllerName)
            .AppendPathSegments("Actions", "Xls", "File")
            .ToUri(), request, cancellationToken);

        // The response is ErrorOr<Stream>, so an error is taken out and returned on its own, which
        // converts it implicitly to ErrorOr<byte[]>.
        if (response.IsError)
        {
            return response.FirstError;
        }

        // Relies on ApiHttpService giving back a MemoryStream; any other Stream type would make
        // this cast throw InvalidCastException.
        using var stream = (MemoryStream)response.Value;

        return stream.ToArray();
    }

    public async Task<ErrorOr<ICollection<string>>> GetTemplatesAsync(string category, CancellationToken cancellationToken = default)
    {
        // The category is not checked here and is placed directly into the path, before the
        // Templates segment.
        var response = await ApiHttpService.GetAsync<ICollection<string>>(GetUrl(ReportsControllerName)
            .AppendPathSegments(category, "Templates")
            .ToUri(), cancellationToken);

        return response;
    }

    public async Task<ErrorOr<byte[]>> GenerateReportAsync(ReportQuery query, CancellationToken cancellationToken = default)
    {
        if (query is null)
        {
            return Error.Failure("General.Failure", "ReportQuery is null.");
        }

        // Unlike the other methods, the path and query come from the ReportQuery through an
        // extension method, not from fixed segments.
        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(ReportsControllerName)
            .AppendReportGeneratorUriString(query)
            .ToUri(), cancellationToken);

        if (response.IsError)
        {
            return response.FirstError;
        }

        using var stream = (MemoryStream)response.Value;

        return stream.ToArray();
    }

    public async Task<ErrorOr<Success>> DeleteEntryAsync(string guid, CancellationToken cancellationToken = default)
    {
        // Null, empty and whitespace-only values are all rejected, even though the message
        // mentions only null.
        if (string.IsNullOrWhiteSpace(guid))
        {
            return Error.Failure("General.Failure", "guid is null.");
        }

         var response = await ApiHttpService.DeleteAsync<Success>(GetUrl(ReportsControllerName)
            .AppendPathSegments(guid)
            .ToUri(), cancellationToken);

         return response;
    }

    public async Task<ErrorOr<byte[]>> GetPdfReport(string fileName, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return Error.Failure("General.Failure", "fileName is empty or null.");
        }

        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(ReportsControllerName)
            .AppendPathSegments("Pdf", fileName)
            .ToUri(), cancellationToken);

        if (response.IsError)
        {
            // Creates a new error from the first error's numeric type, code and description
            // instead of returning that error itself.
            return Error.Custom(response.FirstError.NumericType, response.FirstError.Code, response.FirstError.Description);
        }

        using var stream = (MemoryStream)response.Value;

        return stream.ToArray();
    }

    public async Task<ErrorOr<byte[]>> GetHtmlReport(string fileName, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return Error.Failure("General.Failure", "fileName is empty or null.");
        }

        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(ReportsControllerName)
            .AppendPathSegments("Html", fileName)
            .ToUri(), cancellationToken);

        if (response.IsError)
        {
            return response.FirstError;
        }

        // ToArray copies the whole buffer whatever the stream's position, and the using disposes
        // the stream only after that copy.
        using var stream = (MemoryStream)response.Value;

        return stream.ToArray();
    }
}
