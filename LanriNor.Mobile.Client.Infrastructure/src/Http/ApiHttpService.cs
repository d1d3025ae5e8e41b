/*
 * Every public call runs through SendAsync or one of the download methods, which wrap their work
 * in HandleAsync so that exceptions turn into an Unexpected error. SendRawAsync reads the current
 * access token once and then runs the retry policy, which builds, authorises and sends a fresh
 * request on every attempt. Refused responses go through ToErrorAsync, which keeps the service's
 * own error list or maps the status code to one error; successful bodies are converted by result
 * type into Success, a Stream, raw text or JSON. GetStreamedAsync alone throws on a refused
 * response instead of returning errors.
 */
using ErrorOr;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Infrastructure.Authentication;

namespace LanriNor.Mobile.Client.Infrastructure.Http;

/// <summary>
/// Sends API calls through the named "mobile-api" client with the retry policy and the bearer token of the
/// current session. Non-success responses and exceptions come back as errors, never thrown.
/// </summary>
internal class ApiHttpService : IApiHttpService
{
    /// <summary>
    /// Web defaults mean camelCase names and case-insensitive reading; the same options serialize
    /// request bodies and read responses and error lists.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    private readonly ILogger _logger;
    private readonly HttpClient _httpClient;
    /// <summary>
    /// A new retry policy is requested from it for each call.
    /// </summary>
    private readonly IApiHttpServicePolicyProvider _policyProvider;
    private readonly IJwtTokenAuthenticationStateProvider _tokenProvider;

    /// <summary>
    /// Raised on every attempt just before sending, with the request and the original data, so
    /// handlers can still change the request.
    /// </summary>
    public event EventHandler<HttpRequestMessageEventArgs>? OnPrepareRequest;

    /// <summary>
    /// Takes a typed logger for dependency injection; the protected constructor lets a derived
    /// class pass a logger of its own category.
    /// </summary>
    public ApiHttpService(
        ILogger<ApiHttpService> logger,
        IHttpClientFactory httpClientFactory,
        IApiHttpServicePolicyProvider apiHttpServicePolicyProvider,
        IJwtTokenAuthenticationStateProvider jwtTokenAuthenticationStateProvider,
        IApplicationContext applicationContext)
        : this((ILogger)logger, httpClientFactory, apiHttpServicePolicyProvider, jwtTokenAuthenticationStateProvider, applicationContext)
    {
    }

    protected ApiHttpService(
        ILogger logger,
        IHttpClientFactory httpClientFactory,
        IApiHttpServicePolicyProvider apiHttpServicePolicyProvider,
        IJwtTokenAuthenticationStateProvider jwtTokenAuthenticationStateProvider,
        IApplicationContext applicationContext)
    {
        _logger = logger;
        // If the named client has a BaseAddress, SendRawAsync uses it to make each request URI
        // absolute.
        _httpClient = httpClientFactory.CreateClient(ConstsHttpServicing.LANRINOR_MOBILE_SERVICE_API);
        _policyProvider = apiHttpServicePolicyProvider;
        _tokenProvider = jwtTokenAuthenticationStateProvider;
    }

    public Task<ErrorOr<TResult>> GetAsync<TResult>(Uri relativeUri, CancellationToken cancellationToken = default) =>
        SendAsync<TResult>(HttpMethod.Get, relativeUri, null, false, cancellationToken);

    public async IAsyncEnumerable<TResult> GetStreamedAsync<TResult>(Uri relativeUri, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        // ResponseHeadersRead lets items be deserialized while the body still arrives rather than
        // after it is buffered.
        using var response = await SendRawAsync(HttpMethod.Get, relativeUri, null, false, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        // Outside HandleAsync, so a refused response throws HttpRequestException into the caller's
        // enumeration.
        response.EnsureSuccessStatusCode();
        await using var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
        await foreach (var item in JsonSerializer.DeserializeAsyncEnumerable<TResult>(stream, JsonOptions, cancellationToken))
        {
            // A JSON null element is yielded as null despite the operator.
            yield return item!;
        }
    }

    /// <summary>
    /// Post and Put send data as a JSON body; Get and the data-less Delete send none.
    /// </summary>
    public Task<ErrorOr<TResult>> PostAsync<TData, TResult>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class => SendAsync<TResult>(HttpMethod.Post, relativeUri, data, true, cancellationToken);

    public Task<ErrorOr<Success>> PostAsync<TData>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class => SendAsync<Success>(HttpMethod.Post, relativeUri, data, true, cancellationToken);

    public Task<ErrorOr<TResult>> PutAsync<TData, TResult>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class => SendAsync<TResult>(HttpMethod.Put, relativeUri, data, true, cancellationToken);

    public Task<ErrorOr<Success>> PutAsync<TData>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class => SendAsync<Success>(HttpMethod.Put, relativeUri, data, true, cancellationToken);

    public Task<ErrorOr<Success>> DeleteAsync(Uri relativeUri, CancellationToken cancellationToken = default) =>
        SendAsync<Success>(HttpMethod.Delete, relativeUri, null, false, cancellationToken);

    public Task<ErrorOr<TResult>> DeleteAsync<TResult>(Uri relativeUri, CancellationToken cancellationToken = default) =>
        SendAsync<TResult>(HttpMethod.Delete, relativeUri, null, false, cancellationToken);

    /// <summary>
    /// This DELETE carries its data as a JSON body.
    /// </summary>
    public Task<ErrorOr<TResult>> DeleteAsync<TData, TResult>(Uri relativeUri, TData data, CancellationToken cancellationToken = default) =>
        SendAsync<TResult>(HttpMethod.Delete, relativeUri, data, true, cancellationToken);

    public async Task<ErrorOr<byte[]>> DownloadContentAsync(Uri relativeUri, CancellationToken cancellationToken = default)
    {
        return await HandleAsync<byte[]>(relativeUri, async () =>
        {
            using var response = await SendRawAsync(HttpMethod.Get, relativeUri, null, false, HttpCompletionOption.ResponseContentRead, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                return await ToErrorAsync(response, cancellationToken);
            }

            var content = await response.Content.ReadAsByteArrayAsync(cancellationToken);
            // An empty body counts as an error, e.g. "files/7: no content" as NotFound.
            return content.Length == 0 ? Error.NotFound(description: $"{relativeUri}: no content") : content;
        });
    }

    public async Task<ErrorOr<Success>> DownloadContentAsStreamByWebBrowserAsync(Uri relativeUri, string fileName, IJSRuntime jsRuntime, CancellationToken cancellationToken = default)
    {
        return await HandleAsync<Success>(relativeUri, async () =>
        {
            using var response = await SendRawAsync(HttpMethod.Get, relativeUri, null, false, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                return await ToErrorAsync(response, cancellationToken);
            }

            // The name comes from the caller, then the header's filename*, then its quoted
            // filename without quotes, then the last URI segment, e.g. "reports/list.csv" gives
            // "list.csv".
            fileName ??= response.Content.Headers.ContentDisposition?.FileNameStar ?? response.Content.Headers.ContentDisposition?.FileName?.Trim('"') ?? relativeUri.ToString().Split('/')[^1];
            using var streamRef = new DotNetStreamReference(await response.Content.ReadAsStreamAsync(cancellationToken));
            // The JavaScript function "downloadFileFromStream" must exist on the page; it receives
            // the name and a reference through which it reads the response stream.
            await jsRuntime.InvokeVoidAsync("downloadFileFromStream", cancellationToken, fileName, streamRef);
            return Result.Success;
        });
    }

    private async Task<ErrorOr<TResult>> SendAsync<TResult>(HttpMethod method, Uri relativeUri, object? data, bool hasBody, CancellationToken cancellationToken)
    {
        return await HandleAsync<TResult>(relativeUri, async () =>
        {
            using var response = await SendRawAsync(method, relativeUri, data, hasBody, HttpCompletionOption.ResponseContentRead, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                return await ToErrorAsync(response, cancellationToken);
            }

            // For Success the body is not read at all.
            if (typeof(TResult) == typeof(Success))
            {
                return (TResult)(object)Result.Success;
            }

            if (typeof(TResult) == typeof(Stream))
            {
                // The whole body is copied into a MemoryStream, which outlives the response
                // disposed at the end of this lambda.
                return (TResult)(object)new MemoryStream(await response.Content.ReadAsByteArrayAsync(cancellationToken));
            }

            var text = await response.Content.ReadAsStringAsync(cancellationToken);
            // A body not starting with a quote is returned as plain text; a quoted JSON string
            // such as "\"ok\"" is deserialized to ok.
            if (typeof(TResult) == typeof(string) && !text.TrimStart().StartsWith('"'))
            {
                return (TResult)(object)text;
            }

            // A blank body succeeds with the type's default, null for references and 0 for int.
            return string.IsNullOrWhiteSpace(text) ? default(TResult)! : JsonSerializer.Deserialize<TResult>(text, JsonOptions)!;
        });
    }

    private async Task<ErrorOr<TResult>> HandleAsync<TResult>(Uri relativeUri, Func<Task<ErrorOr<TResult>>> call)
    {
        try
        {
            // Every exception is caught, cancellation included, and comes back as an Unexpected
            // error carrying the exception's message.
            return await call();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Request {Uri} failed", relativeUri);
            return Error.Unexpected(code: "Http.Unexpected", description: ex.Message);
        }
    }

    private async Task<HttpResponseMessage> SendRawAsync(HttpMethod method, Uri relativeUri, object? data, bool hasBody, HttpCompletionOption completion, CancellationToken cancellationToken)
    {
        // Read once before the retries, so every attempt sends the same token; with no session the
        // token is null and no header is added.
        var accessToken = (await _tokenProvider.GetParsedTokenDataAsync(cancellationToken))?.AccessToken;

        // The request is built anew for every attempt, since a sent request message cannot be sent again; its
        // URI is made absolute so OnPrepareRequest handlers can read its path.
        return await _policyProvider.CreateRetryOnErrorPolicy().ExecuteAsync(async ct =>
        {
            var request = new HttpRequestMessage(method, _httpClient.BaseAddress is null ? relativeUri : new Uri(_httpClient.BaseAddress, relativeUri));
            if (hasBody && data is not null)
            {
                // Serialized by the runtime type of data, so members of a derived type are
                // included.
                request.Content = JsonContent.Create(data, data.GetType(), options: JsonOptions);
            }

            if (!string.IsNullOrWhiteSpace(accessToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }

            OnPrepareRequest?.Invoke(this, new HttpRequestMessageEventArgs(request, data));
            // ct is the token the policy passes to each attempt.
            return await _httpClient.SendAsync(request, completion, ct);
        }, cancellationToken);
    }

    /// <summary>
    /// A refused call's body lists the service's errors ([{"code","description","type"}]), which come back as they
    /// are; any other body becomes one error of the status's type.
    /// </summary>
    private static async Task<List<Error>> ToErrorAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        var body = await response.Content.ReadAsStringAsync(cancellationToken);
        var listed = ReadErrorList(body);
        // The list is used only when it has entries and every one has a description; a missing
        // code becomes an empty string.
        if (listed is { Count: > 0 } && listed.TrueForAll(e => e.Description is not null))
        {
            return listed.ConvertAll(e => Error.Custom(e.Type, e.Code ?? string.Empty, e.Description!));
        }

        var code = $"Http.{(int)response.StatusCode}";
        // The description is the body, else the reason phrase, else the code, e.g. "Http.500".
        var description = string.IsNullOrWhiteSpace(body) ? response.ReasonPhrase ?? code : body;
        // Statuses outside this mapping, such as 500, become a Failure error.
        return [response.StatusCode switch
        {
            HttpStatusCode.BadRequest => Error.Validation(code, description),
            HttpStatusCode.Unauthorized => Error.Unauthorized(code, description),
            HttpStatusCode.Forbidden => Error.Forbidden(code, description),
            HttpStatusCode.NotFound => Error.NotFound(code, description),
            HttpStatusCode.Conflict => Error.Conflict(code, description),
            _ => Error.Failure(code, description),
        }];
    }

    private static List<ListedError>? ReadErrorList(string body)
    {
        try
        {
            // Only bodies starting with '[' are tried; malformed JSON gives null instead of an
            // exception, and "[]" gives an empty list that ToErrorAsync does not use.
            return body.TrimStart().StartsWith('[') ? JsonSerializer.Deserialize<List<ListedError>>(body, JsonOptions) : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// Type is passed to Error.Custom as the error's numeric type.
    /// </summary>
    private sealed record ListedError(string? Code, string? Description, int Type);

    public void Dispose()
    {
        // Nothing is released here; the HttpClient comes from the factory, which manages its
        // handlers.
        GC.SuppressFinalize(this);
    }
}
