/*
 * Authenticates users against the AppUsers table, then issues either an authentication cookie or a
 * signed JWT, and also checks bearer tokens. Each login endpoint gets a user name, either from the
 * form or from the Windows identity, and passes it to DoLoginAsync along with a handler delegate.
 * DoLoginAsync finds the user, checks the password when asked, loads role rights and calls the
 * handler, which builds the response. Results travel as an ErrorOr of an (ActionResult?, message)
 * pair in which a null action means failure, and HandleLoginResult or HandleTokenResult turn that
 * pair into the HTTP response. The cookie and token flows share CreateClaims, and token creation
 * and validation derive the same HMAC key from TokenSettings.
 */
using CorrelationId;
using ErrorOr;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authentication.Negotiate;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Serilog.Context;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using System.Text;
using LanriNor.Mobile.Service.Application.Http.Auth;
using LanriNor.Mobile.Service.Domain.Settings;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Infrastructure;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

/*
 * Version 1 of API
 */
public sealed class LoginController : ApiControllerBase
{
    private readonly ILogger<LoginController> _logger;
    private readonly WTDataDbContext _wtDataContext;
    /// <summary>
    /// Supplies the issuer, audience, ExpireInDays and encrypted SecurityKey used for cookie expiry
    /// and for JWT creation and validation.
    /// </summary>
    private readonly TokenSettings _tokenOptions;

    public LoginController(ILogger<LoginController> logger,
                           WTDataDbContext wtDataContext,
                           IOptions<TokenSettings> tokenOptions)
    {
        _logger = logger;
        _wtDataContext = wtDataContext;
        // Value is read once here, so the settings stay the same for the lifetime of this
        // controller instance.
        _tokenOptions = tokenOptions.Value;
    }

    /// <summary>
    /// Form login. The cookie handler redirects a browser to returnUrl but answers 200 for a
    /// WebAssembly client (wasm=true), and HandleLoginResult shapes failures by the same flag.
    /// </summary>
    [HttpPost("login")]
    [HttpPost("/api/login"), ApiExplorerSettings(IgnoreApi = true)]
    [AllowAnonymous]
    public async Task<ActionResult> Login([FromForm] AuthLoginRequest loginRequest,
                                          [FromQuery] string returnUrl,
                                          [FromQuery] bool wasm,
                                          CancellationToken cancellationToken = default)
    {

        // The handler captures wasm and returnUrl, so DoLoginAsync only sees a delegate and knows
        // nothing about cookies.
        Func<AppUser, IEnumerable<string>, IEnumerable<string>, Task<ErrorOr<(ActionResult?, string?)>>> handler = async (user,
                                                                                                                          roles,
                                                                                                                          rights) =>
        {
            return await CookieHandlerAsync(!wasm, returnUrl, user, roles, rights);
        };
        // The user name is kept so a failed browser login can echo it back in the redirect.
        var userName = loginRequest.Username;
        var isWasm = wasm;
        // The password is checked here (checkPassword true), unlike the Windows flows, where the
        // authenticated Windows identity takes its place.
        var result = await DoLoginAsync(loginRequest.Username, loginRequest.Password, true, handler, cancellationToken);
        return HandleLoginResult(userName, isWasm, result);
    }

    /// <summary>
    /// Requires Negotiate authentication. The Windows account name becomes the user name and no
    /// password is checked.
    /// </summary>
    [HttpPost("login/windows")]
    [HttpPost("/api/login/windows"), ApiExplorerSettings(IgnoreApi = true)]
    [Authorize(AuthenticationSchemes = NegotiateDefaults.AuthenticationScheme)]
    public async Task<ActionResult> LoginByWindows([FromQuery] string returnUrl,
                                                   [FromQuery] bool wasm,
                                                   CancellationToken cancellationToken = default)
    {
        Func<AppUser, IEnumerable<string>, IEnumerable<string>, Task<ErrorOr<(ActionResult?, string?)>>> cookieHandler = async (user,
                                                                                                                                roles,
                                                                                                                                rights) =>
        {
            return await CookieHandlerAsync(!wasm, returnUrl, user, roles, rights);
        };

        var isWasm = wasm;
        var result = await WindowsLoginAsync((userName) =>
        {
            return DoLoginAsync(userName, "", false, cookieHandler, cancellationToken);
        });
        // No user name is known at this level, so a failed browser login redirects with an empty
        // username parameter.
        return HandleLoginResult(string.Empty, isWasm, result);
    }

    /// <summary>
    /// Returns the signed JWT as the 200 body. On failure the message comes back as 401, or as 400
    /// when useBadRequest is set.
    /// </summary>
    [ProducesResponseType(200, Type = typeof(string))]
    [HttpPost("token")]
    [HttpPost("/api/token")]
    [AllowAnonymous]
    public async Task<ActionResult> GetToken([FromForm] AuthLoginRequest loginRequest,
                                             [FromQuery] bool useBadRequest = false,
                                             CancellationToken cancellationToken = default)
    {
        var result = await DoLoginAsync(loginRequest.Username, loginRequest.Password, true, TokenHandlerAsync,
                                        cancellationToken);
        return HandleTokenResult(result, useBadRequest);
    }

    /// <summary>
    /// Works like GetToken, but the user name comes from the Windows identity authenticated under
    /// the "Windows" scheme and no password is checked.
    /// </summary>
    [ProducesResponseType(200, Type = typeof(string))]
    [HttpPost("token/windows")]
    [HttpPost("/api/token/windows")]
    [Authorize(AuthenticationSchemes = "Windows")]
    public async Task<ActionResult> GetTokenByWindows([FromQuery] bool useBadRequest = false,
                                                      CancellationToken cancellationToken = default)
    {
        var result = await WindowsLoginAsync((userName) =>
        {
            return DoLoginAsync(userName, "", false, TokenHandlerAsync, cancellationToken);
        });
        return HandleTokenResult(result, useBadRequest);
    }

    /// <summary>
    /// Signs out of the default authentication scheme and always sends the browser to /light,
    /// whether or not anyone was signed in.
    /// </summary>
    [HttpPost("logout"), AllowAnonymous]
    [ProducesResponseType((int)HttpStatusCode.Redirect)]
    [HttpPost("/api/logout")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public async Task<ActionResult> Logout(CancellationToken cancellationToken = default)
    {
        await HttpContext.SignOutAsync();
        return Redirect("/light");
    }

    /// <summary>
    /// Answers 200 only when the Authorization header carries a bearer token that validates against
    /// the configured issuer, audience and key and passes IsTokenValid. Every other case gives 401,
    /// or 400 when useBadRequest is set.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("checkusertoken")]
    public async Task<ActionResult> CheckUserToken([FromQuery] bool useBadRequest = false,
                                                   [FromHeader(Name = "Authorization")] string? authorization = null)
    {
        ActionResult failureResult = useBadRequest ? BadRequest() : Unauthorized();

        var token = ExtractBearerToken(authorization);
        if (string.IsNullOrWhiteSpace(token))
        {
            return failureResult;
        }

        var decodedToken = DecodeJwtToken(token);
        // Then runs only when decoding succeeded, and Else replaces any decoding error with the
        // failure result, so result.Value is an ActionResult on both paths.
        var result = decodedToken.Then(token =>
        {
            if (!IsTokenValid(token))
            {
                return failureResult;
            }

            return Ok();
        })
        .Else(_ =>
        {
            return failureResult;
        });

        return result.Value;
    }

    /// <summary>
    /// Takes the text after a case-insensitive "Bearer" prefix and drops one following space if
    /// present: "Bearer abc" gives "abc", while "bearer  abc" gives " abc". Null or blank input, or
    /// any other scheme, gives null.
    /// </summary>
    private static string? ExtractBearerToken(string? authorization)
    {
        if (string.IsNullOrWhiteSpace(authorization))
        {
            return null;
        }

        if (!authorization.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var rightPart = authorization.Substring("Bearer".Length);
        if (!rightPart.StartsWith(' '))
        {
            return rightPart;
        }

        return rightPart.Substring(1);
    }

    /// <summary>
    /// Receives the output of DecodeJwtToken. It rejects a missing principal or token, and any
    /// signing algorithm other than HS256, the one CreateJwtToken signs with.
    /// </summary>
    private static bool IsTokenValid((ClaimsPrincipal? principal, JwtSecurityToken? securityToken) decoded)
    {
        if (decoded.principal is null || decoded.securityToken is null)
        {
            return false;
        }

        if (!decoded.securityToken.Header.Alg.Equals("HS256"))
        {
            return false;
        }

        var currentDate = DateTime.Now;

        if (decoded.securityToken.ValidFrom > currentDate && decoded.securityToken.ValidTo < currentDate)
        {
            return false; // token manipulated?
        }

        return true;
    }
    private async Task<ErrorOr<(ActionResult?, string?)>> WindowsLoginAsync(Func<string, Task<ErrorOr<(ActionResult?, string?)>>> login)
    {
        if (HttpContext.User?.Identity is not System.Security.Principal.WindowsIdentity winIdentity)
        {
            return (null, "Invalid identity");
        }

        var userName = string.Empty;
        if (winIdentity.Name.Contains('\\'))
        {
            userName = winIdentity.Name.Split('\\')[1];
        }
        else
        {
            userName = winIdentity.Name;
        }

        return await login(userName);
    }

    /// <summary>
    /// Shared login pipeline. It rejects a blank user name, looks up the user, checks the password
    /// only when checkPassword is true, and then passes the user with roles and rights to the
    /// handler. Not-found and wrong-password cases return the same message, so a caller cannot tell
    /// them apart.
    /// </summary>
    private async Task<ErrorOr<(ActionResult?, string?)>> DoLoginAsync(string userName,
                                                                       string? password,
                                                                       bool checkPassword,
                                                                       Func<AppUser, IEnumerable<string>, IEnumerable<string>, Task<ErrorOr<(ActionResult?, string?)>>> handler,
                                                                       CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(userName))
        {
            return (null, "User name is empty");
        }

        // Exceptions from the database lookup are caught by ErrorHandlerContextAsync and return as
        // a Failure error; its description, the exception message, becomes the login message.
        ErrorOr<AppUser> userOrError = await ErrorHandlerContextAsync<AppUser>(async () =>
        {
            return await FindAppUserAsync(userName, cancellationToken);
        });
        if (userOrError.IsError)
        {
            if (_logger.IsEnabled(LogLevel.Error))
            {
                _logger.LogError("Login failed for {UserName}: an error occured. {Error}", userName, userOrError.FirstError);
            }
            return (null, userOrError.FirstError.Description);
        }
        if (userOrError.Value is null)
        {
            if (_logger.IsEnabled(LogLevel.Warning))
            {
                _logger.LogWarning("Login failed for {UserName}: user is not found", userName);
            }
            return (null, "User name or password is not valid");
        }
        AppUser user = userOrError.Value;
        if (checkPassword && !user.IsPasswordValid(password))
        {
            if (_logger.IsEnabled(LogLevel.Warning))
            {
                _logger.LogWarning("Login failed for {UserName}", userName);
            }
            return (null, "User name or password is not valid");
        }

        var ret = await InvokeLoginHandlerAsync(user, handler, cancellationToken);

        return ret.Value;
    }

    /// <summary>
    /// Matches the name case-insensitively by lowering both sides. Only if no name matches and the
    /// input parses as an integer is it tried as AppUserId, so "42" finds user 42 unless a user is
    /// named "42". Role links are loaded eagerly because InvokeLoginHandlerAsync reads them from
    /// the returned entity.
    /// </summary>
    private async Task<AppUser?> FindAppUserAsync(string userName, CancellationToken cancellationToken)
    {
        var appUser = await _wtDataContext.AppUsers.AsNoTracking()
            .Include(x => x.AppUserRoleLinks)
            .ThenInclude(x => x.UserRole)
            .FirstOrDefaultAsync(x => x.Name.ToLower() == userName.ToLower(), cancellationToken);
        if (appUser is not null)
        {
            return appUser;
        }
        if (!int.TryParse(userName, out var userId))
        {
            return null;
        }
        return await _wtDataContext.AppUsers.AsNoTracking()
            .Include(x => x.AppUserRoleLinks)
            .ThenInclude(x => x.UserRole)
            .FirstOrDefaultAsync(x => x.AppUserId == userId, cancellationToken);
    }

    /// <summary>
    /// Role names come from the loaded links. Rights are read in one query filtered by the user's
    /// role ids and de-duplicated, so a right granted by two roles appears once.
    /// </summary>
    private async Task<ErrorOr<(ActionResult?, string?)>> InvokeLoginHandlerAsync(AppUser user,
                                                                                 Func<AppUser, IEnumerable<string>, IEnumerable<string>, Task<ErrorOr<(ActionResult?, string?)>>> handler,
                                                                                 CancellationToken cancellationToken)
    {
        IEnumerable<string?> rolesAssignedToUser = user.AppUserRoleLinks.Select(x => x.UserRole.UserRole);
        IEnumerable<int> roleIdsAssignedToUser = user.AppUserRoleLinks.Select(x => x.UserRole.UserRoleId);
        var rightsAssignedToRoles = await _wtDataContext.AppRoleRightLinks.AsNoTracking()
            .Where(x => roleIdsAssignedToUser.Contains(x.UserRoleId))
            .Select(x => x.AppRight.Name)
            .Distinct()
            .ToListAsync(cancellationToken: cancellationToken);
        return await handler(user, rolesAssignedToUser!, rightsAssignedToRoles);
    }

    /// <summary>
    /// Token flow: the JWT string becomes the 200 response body, and the null message marks
    /// success.
    /// </summary>
    private async Task<ErrorOr<(ActionResult?, string?)>> TokenHandlerAsync(AppUser user,
                                                                            IEnumerable<string> roles,
                                                                            IEnumerable<string> rights)
    {
        return (Ok(CreateJwtToken(user, roles, rights)), null);
    }

    /// <summary>
    /// Cookie flow: signs the user in with a persistent cookie that expires ExpireInDays after now,
    /// for example 7 days. returnUrl is used only when it is a local URL, otherwise "/". When
    /// shouldRedirect is false the response is a plain 200 instead of a redirect.
    /// </summary>
    private async Task<ErrorOr<(ActionResult?, string?)>> CookieHandlerAsync(bool shouldRedirect, string returnUrl, AppUser user,
                                                                                    IEnumerable<string> roles,
                                                                                    IEnumerable<string> rights)
    {
        var now = DateTimeOffset.UtcNow;
        var claims = CreateClaims(now.DateTime, user, roles, rights);
        var identity = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme);
        var principal = new ClaimsPrincipal(identity);
        var props = new AuthenticationProperties { ExpiresUtc = now.AddDays(_tokenOptions.ExpireInDays), IsPersistent = true };
        await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal, props);
        var redirectUri = string.IsNullOrWhiteSpace(returnUrl) || !Url.IsLocalUrl(returnUrl) ? "/" : returnUrl;
        if (shouldRedirect)
        {
            return (Redirect(redirectUri), null);
        }
        return (Ok(), null);
    }

    /// <summary>
    /// Builds the claims shared by cookie and JWT logins. Roles and rights are each packed into one
    /// comma-joined claim; for example, roles Admin and User give a single Role claim "Admin,User",
    /// so code reading them must split on commas. Jti is a new GUID on every call.
    /// </summary>
    private static List<Claim> CreateClaims(DateTime utcNow, AppUser user, IEnumerable<string> roles, IEnumerable<string> rights)
    {
        // https://stackoverflow.com/questions/57615673/in-net-core-3-identity-how-to-getuserid
        return new List<Claim>() {
            new Claim(System.Security.Claims.ClaimTypes.NameIdentifier, user.AppUserId.ToString()),
            new Claim(System.Security.Claims.ClaimTypes.Name, user.Name),
            new Claim(System.Security.Claims.ClaimTypes.Role, string.Join(",", roles)),
            new Claim("Rights", string.Join(",", rights)),
            new Claim(JwtRegisteredClaimNames.Sub, user.Name),
            new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
            new Claim(JwtRegisteredClaimNames.Iat, new TimeSpan(utcNow.Ticks).TotalSeconds.ToString(), ClaimValueTypes.Integer64)
        };
    }

    /// <summary>
    /// The token is valid from now until now plus ExpireInDays and is signed with HMAC-SHA256. The
    /// key is the UTF-8 bytes of the fixed prefix followed by the decrypted SecurityKey, and
    /// DecodeJwtToken must build the same key or validation fails.
    /// </summary>
    private string CreateJwtToken(AppUser user, IEnumerable<string> roles, IEnumerable<string> rights)
    {
        DateTime utcNow = DateTime.UtcNow;
        var claims = CreateClaims(utcNow, user, roles, rights);
        var jwt = new JwtSecurityToken(issuer: _tokenOptions.Issuer,
                                       audience: _tokenOptions.Audience,
                                       claims: claims,
                                       notBefore: utcNow,
                                       expires: utcNow.AddDays(_tokenOptions.ExpireInDays),
                                       signingCredentials: new Microsoft.IdentityModel.Tokens.SigningCredentials(
                                       new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(
                                           Encoding.UTF8.GetBytes("WTM_JWT_" + AesCryptography.AesDecrypt("<aes-passphrase>",
                                           _tokenOptions.SecurityKey))),
                                           Microsoft.IdentityModel.Tokens.SecurityAlgorithms.HmacSha256));
        return new JwtSecurityTokenHandler().WriteToken(jwt);
    }

    /// <summary>
    /// A failure is either an ErrorOr error or a pair with no action. WebAssembly clients get 400
    /// with the message, while browsers are redirected to /light with an error flag and the user
    /// name in the query string.
    /// </summary>
    private ActionResult HandleLoginResult(string? userName, bool isWasm, ErrorOr<(ActionResult?, string?)> result)
    {
        if (result.IsError || result.Value.Item1 is null)
        {
            if (isWasm)
            {
                return BadRequest("Login failed: " + result.Value.Item2);
            }
            return Redirect("/light?error=true&username=" + userName);
        }
        return result.Value.Item1!;
    }

    /// <summary>
    /// Failures return the message as 401 by default, or as 400 when useBadRequest is set. Success
    /// returns the handler's action unchanged.
    /// </summary>
    private ActionResult HandleTokenResult(ErrorOr<(ActionResult?, string?)> result, bool useBadRequest = false)
    {
        if (result.IsError || result.Value.Item1 is null)
        {
            if (useBadRequest)
            {
                return BadRequest(result.Value.Item2);
            }
            return Unauthorized(result.Value.Item2);
        }
        return result.Value.Item1!;
    }

    /// <summary>
    /// ValidateToken checks the signature, issuer, audience and lifetime with zero clock skew, so a
    /// token is refused as soon as it expires. The decode runs inside Protect, with
    /// ErrorType.Unexpected as the error type for a failed decode.
    /// </summary>
    private ErrorOr<(ClaimsPrincipal?, JwtSecurityToken?)> DecodeJwtToken(string token)
    {
        return this.Protect<LoginController, (ClaimsPrincipal?, JwtSecurityToken?)>(_ =>
        {
            var user = new JwtSecurityTokenHandler().ValidateToken(token, new Microsoft.IdentityModel.Tokens.TokenValidationParameters
            {
                ValidIssuer = _tokenOptions.Issuer,
                IssuerSigningKey = new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(
                                           Encoding.UTF8.GetBytes("WTM_JWT_" + AesCryptography.AesDecrypt("<aes-passphrase>",
                                           _tokenOptions.SecurityKey))),
                ValidAudience = _tokenOptions.Audience,
                ClockSkew = TimeSpan.FromMinutes(0)
            }, out var securityToken);
            // The cast yields null for a token that is not a JwtSecurityToken, and IsTokenValid
            // then rejects it.
            return (user, securityToken as JwtSecurityToken);
        }, ErrorType.Unexpected);

    }

    /// <summary>
    /// Turns any exception thrown by func into a Failure error with code "General.Failure" and the
    /// exception message, so callers see database failures through IsError instead of try/catch.
    /// </summary>
    static async Task<ErrorOr<TResult>> ErrorHandlerContextAsync<TResult>(Func<Task<ErrorOr<TResult>>> func)
    {
        try
        {
            return await func();

        }
        catch (Exception exc)
        {
            return Error.Failure("General.Failure", exc.Message);
        }
    }
}
