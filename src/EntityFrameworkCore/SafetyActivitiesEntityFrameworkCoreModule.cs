using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SafetyActivities.EntityFrameworkCore;

/// <summary>
/// The repositories register by convention; the host adds <see cref="SafetyActivitiesDbContext"/>
/// with its database provider.
/// </summary>
[DependsOn(typeof(SafetyActivitiesDomainModule))]
public class SafetyActivitiesEntityFrameworkCoreModule : AbpModule
{
}
