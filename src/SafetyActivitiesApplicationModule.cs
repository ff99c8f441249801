/*
 * Registers AutoMapper as the object mapper for the application layer and adds this assembly's
 * mapping profiles with validation on.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SafetyActivities;


/// <summary>
/// The domain, contracts, DDD application and AutoMapper modules are configured before this one.
/// </summary>
[DependsOn(
    typeof(SafetyActivitiesDomainModule),
    typeof(SafetyActivitiesApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
    )]
public class SafetyActivitiesApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<SafetyActivitiesApplicationModule>();
        // validate: true makes AutoMapper check these profiles' mapping configuration rather than
        // silently leaving members unmapped.
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<SafetyActivitiesApplicationModule>(validate: true); });
    }
}
