namespace Zalvotia.Ics.SafetyActivities.FileManage;

/// <summary>
/// The blob container of temporary files such as exports; the host serves its folder under
/// <see cref="RequestPath"/>.
/// </summary>
public class TempFileSystemBlobContainer
{
    public const string RequestPath = "/temp";
}
