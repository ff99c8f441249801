/*
 * Carries trainings through their service. The read DTO and the create input hold the same fields,
 * and the update input is identical to create. The list query adds optional category, name, time
 * range and participant filters to paging and sorting. The columns match EduTraining, but the
 * participant and file lists do not appear on the entity.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.EduTrainings.Dtos;

public class EduTrainingDto : EntityDto<Guid>
{
    public Guid TrainingCategoryId { get; set; }
    public string Name { get; set; }
    public DateTime Time { get; set; }
    public string Address { get; set; }
    public string Department { get; set; }
    public string Hosts { get; set; }
    /// <summary>
    /// EduTraining has no such member; MettingExtensions can keep a participant list in the
    /// entity's ExtraProperties JSON, along with a comma-joined id column.
    /// </summary>
    public List<JoinUserModel> JoinUsers { get; set; }
    /// <summary>
    /// Each of the three file lists would need its own name in ExtraProperties, because a second
    /// list stored under the same name replaces the first.
    /// </summary>
    public List<FileInfoModel> RecordFiles { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
    public List<FileInfoModel> CheckInFiles { get; set; }
}

public class CreateEduTrainingDto
{
    public Guid TrainingCategoryId { get; set; }
    public string Name { get; set; }
    public DateTime Time { get; set; }
    public string Address { get; set; }
    public string Department { get; set; }
    public string Hosts { get; set; }
    public List<JoinUserModel> JoinUsers { get; set; }
    public List<FileInfoModel> RecordFiles { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
    public List<FileInfoModel> CheckInFiles { get; set; }
}

public class UpdateEduTrainingDto : CreateEduTrainingDto
{
}

/// <summary>
/// Paging and sorting come from the base class, and the members below are the extra filters.
/// </summary>
public class EduTrainingGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? TrainingCategoryId { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// From Times[0] (included) to Times[1] (excluded).
    /// </summary>
    public List<DateTime?> Times { get; set; }

    /// <summary>
    /// The id of a participant, for the list by participant.
    /// </summary>
    public string JoinUserIds { get; set; }
}
