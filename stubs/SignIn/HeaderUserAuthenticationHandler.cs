// Stand-in for the sign-in server, which is not rebuilt here: a request names its user in the X-User
// header, and the setting Users:<name> lists the permission names that user holds. No header, or a
// name the setting does not list: the request stays anonymous.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.Users;

namespace Stubs.SignIn;

public class HeaderUserAuthenticationHandler(
    IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IConfiguration configuration)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string SchemeName = "HeaderUser";
    public const string HeaderName = "X-User";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var userName = Request.Headers[HeaderName].ToString();
        var permissions = userName.Length == 0 ? null : configuration.GetSection("Users:" + userName).Get<string[]>();
        if (permissions == null)
        {
            return Task.FromResult(AuthenticateResult.NoResult());
        }

        var claims = permissions.Select(x => new Claim(CurrentUser.PermissionClaimType, x)).Append(new Claim(ClaimTypes.Name, userName));
        var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, SchemeName));
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName)));
    }
}
