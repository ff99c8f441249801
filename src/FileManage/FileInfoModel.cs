namespace Zalvotia.Ics.SafetyActivities.FileManage;

/// <summary>
/// A file: its name and the address it is downloaded from.
/// </summary>
public class FileInfoModel
{
    public string FileName { get; set; }
    public string FileUrl { get; set; }
}
