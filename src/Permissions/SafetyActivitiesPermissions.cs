namespace Zalvotia.Ics.SafetyActivities.Permissions;

/// <summary>
/// The permission names that the application services set as their policies: reading needs the
/// feature's name, and create, update and delete need that name with .Create, .Update or .Delete.
/// </summary>
public static class SafetyActivitiesPermissions
{
    public const string GroupName = "SafetyActivities";
    public const string MettingCategory = GroupName + ".MettingCategory";
    public const string TrainingCategory = GroupName + ".TrainingCategory";
    public const string DiscsCategory = GroupName + ".DiscsCategory";
    public const string Metting = GroupName + ".Metting";
    public const string EduTraining = GroupName + ".EduTraining";
    public const string TchDisc = GroupName + ".TchDisc";
    public const string TeamTraining = GroupName + ".TeamTraining";
    public const string SpecialActivity = GroupName + ".SpecialActivity";
}
