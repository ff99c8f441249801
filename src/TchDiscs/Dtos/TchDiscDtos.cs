/*
 * Carries TchDisc records through their service. The read DTO and the create input share their
 * fields, including Discer, and the update input is identical to create. The list query adds
 * category, name, time range and participant filters to paging and sorting.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.TchDiscs.Dtos;

public class TchDiscDto : EntityDto<Guid>
{
    public Guid DiscsCategoryId { get; set; }
    public string Name { get; set; }
    public DateTime Time { get; set; }
    public string Address { get; set; }
    public string Discer { get; set; }
    /// <summary>
    /// TchDisc has no such member; MettingExtensions keeps participants in ExtraProperties and
    /// their comma-joined ids in JoinUserIds.
    /// </summary>
    public List<JoinUserModel> JoinUsers { get; set; }
    /// <summary>
    /// The three file lists must be stored under different names in that JSON, or one save
    /// overwrites another.
    /// </summary>
    public List<FileInfoModel> RecordFiles { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
    public List<FileInfoModel> CheckInFiles { get; set; }
}

public class CreateTchDiscDto
{
    public Guid DiscsCategoryId { get; set; }
    public string Name { get; set; }
    public DateTime Time { get; set; }
    public string Address { get; set; }
    public string Discer { get; set; }
    public List<JoinUserModel> JoinUsers { get; set; }
    public List<FileInfoModel> RecordFiles { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
    public List<FileInfoModel> CheckInFiles { get; set; }
}

public class UpdateTchDiscDto : CreateTchDiscDto
{
}

/// <summary>
/// Paging and sorting come from the base class, and the members below are the extra filters.
/// </summary>
public class TchDiscGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? DiscsCategoryId { get; set; }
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
