/*
 * Requests an authentication token from the auth HTTP service, either with a user name and
 * password or through the windows token endpoint, and turns any thrown exception into an ErrorOr
 * failure. The constructor hooks a static handler onto the service's OnPrepareRequest event, which
 * rewrites the body of credential requests as multipart form data. Dispose removes that hook.
 */
using System.Net.Http;
using ErrorOr;
using Flurl;
using LanriNor.Mobile.Client.Application.Http.Authentication;
using LanriNor.Mobile.Client.Infrastructure.Http;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

internal class AuthenticationApi : IAuthenticationApi, IDisposable
{
    private readonly IAuthApiHttpService _authApiHttpService;
    private bool _disposedValue;

    public AuthenticationApi(IAuthApiHttpService authApiHttpServiceForUP)
    {
        this._authApiHttpService = authApiHttpServiceForUP;
        this._authApiHttpService.OnPrepareRequest += OnPrepareRequestHandlerForUP;
    }

    public async Task<ErrorOr<string>> GetTokenAsync(
        string userName,
        string password,
        CancellationToken cancellationToken = default)
    {
        try
        {
            LoginRequest userCredentials = new(userName, password);
            Uri uriPath = new Uri("api", UriKind.Relative)
                .AppendPathSegment("token", false)
                .AppendQueryParam("useBadRequest", "true")
                .ToUri();
            return await this._authApiHttpService.PostAsync<LoginRequest, string>(uriPath, userCredentials, cancellationToken);
        }
        catch (Exception e)
        {
            return Error.Failure(description: e.Message);
        }
    }

    public async Task<ErrorOr<string>> GetTokenByWindowsAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            Uri uriPath = new Uri("api", UriKind.Relative)
                .AppendPathSegments("token", "windows")
                .ToUri();
            // The body is null here, which works only because the handler skips paths containing
            // "token/windows" and never casts this data.
            return await this._authApiHttpService.PostAsync<LoginRequest, string>(uriPath, null!, cancellationToken);
        }
        catch (Exception e)
        {
            return Error.Failure(description: e.Message);
        }
    }

    private static void OnPrepareRequestHandlerForUP(object? sender, HttpRequestMessageEventArgs e)
    {
        if (!e.RequestMessage.RequestUri!.AbsolutePath.Contains("token/windows"))
        {
            // Any request reaching this point must carry a LoginRequest as its Data, or the cast
            // throws.
            LoginRequest userCredential = (LoginRequest)e.Data;

            MultipartFormDataContent multipartFormDataContent = [];
            multipartFormDataContent.Add(new StringContent(userCredential.Username), "Username");
            // An empty or whitespace password sends only the Username field. For example, a
            // password of "  " produces a one-part form.
            if (!string.IsNullOrWhiteSpace(userCredential.Password))
            {
                multipartFormDataContent.Add(new StringContent(userCredential.Password), "Password");
            }

            e.RequestMessage.Content = multipartFormDataContent;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls do nothing, so the handler is removed at most
        // once.
        if (!this._disposedValue)
        {
            if (disposing)
            {
                this._authApiHttpService.OnPrepareRequest -= OnPrepareRequestHandlerForUP;
            }

            this._disposedValue = true;
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
