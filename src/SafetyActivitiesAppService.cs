/*
 * Base class for this module's application services, giving them shared localization and
 * object-mapping settings.
 */
using Zalvotia.Ics.SafetyActivities.Localization;
using System.Linq;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.SafetyActivities;

/* Inherit your application services from this class.
 */
public abstract class SafetyActivitiesAppService : ApplicationService
{
    protected SafetyActivitiesAppService()
    {
        LocalizationResource = typeof(SafetyActivitiesResource);
        // Makes ObjectMapper use the AutoMapper configuration registered by this module.
        ObjectMapperContext = typeof(SafetyActivitiesApplicationModule);
    }
}
