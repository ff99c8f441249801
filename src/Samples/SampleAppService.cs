/*
 * Returns the same fixed sample DTO with Value 42 from two methods, which differ only in that
 * GetAuthorizedAsync carries [Authorize] and so requires an authenticated caller.
 */
using Microsoft.AspNetCore.Authorization;
using System.Threading.Tasks;
using Volo.Abp.Users;

namespace Zalvotia.Ics.SafetyActivities.Samples;

public class SampleAppService : SafetyActivitiesAppService, ISampleAppService
{
    public Task<SampleDto> GetAsync()
    {
        return Task.FromResult(
            new SampleDto
            {
                Value = 42
            }
        );
    }

    [Authorize]
    public Task<SampleDto> GetAuthorizedAsync()
    {
        return Task.FromResult(
            new SampleDto
            {
                Value = 42
            }
        );
    }
}
