// Stand-in for Volo.Abp.Authorization and Volo.Abp.Users, which NuGet does not serve here:
// the current user is the signed-in user of the HTTP request, holding permissions as claims.
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Authorization
{
    public class AbpAuthorizationException(string message) : AbpException(message);
}

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        bool IsAuthenticated { get; }
        bool IsGranted(string permissionName);
    }

    public class CurrentUser(IHttpContextAccessor httpContextAccessor) : ICurrentUser, ITransientDependency
    {
        public const string PermissionClaimType = "permission";

        private ClaimsPrincipal? Principal => httpContextAccessor.HttpContext?.User;

        public bool IsAuthenticated => Principal?.Identity?.IsAuthenticated == true;

        public bool IsGranted(string permissionName) => Principal?.HasClaim(PermissionClaimType, permissionName) == true;
    }
}
