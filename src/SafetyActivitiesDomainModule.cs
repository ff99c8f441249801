/*
 * An ABP module that depends on ABP blob storing, which the exporter's temporary file container
 * needs.
 */
using Volo.Abp.BlobStoring;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SafetyActivities;

[DependsOn(typeof(AbpBlobStoringModule))]
public class SafetyActivitiesDomainModule : AbpModule
{
}
