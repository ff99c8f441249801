namespace Zalvotia.Ics.SafetyActivities.Localization;

/// <summary>
/// Names the module's localization resource.
/// </summary>
public class SafetyActivitiesResource
{
}
