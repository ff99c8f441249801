/*
 * Carries mettings through their service. The read DTO and the create input hold the same fields,
 * and the update input is identical to create. The list query adds an optional category, a name
 * and a time range to paging and sorting. Unlike the training and TchDisc queries, it has no
 * participant filter.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.Mettings.Dtos;

public class MettingDto : EntityDto<Guid>
{
    public Guid MettingCategoryId { get; set; }
    public string Name { get; set; }
    public DateTime Time { get; set; }
    public string Address { get; set; }
    public string Department { get; set; }
    public string Hosts { get; set; }
    /// <summary>
    /// Metting has no such member; the participant list fits only in the ExtraProperties JSON that
    /// MettingExtensions manages.
    /// </summary>
    public List<JoinUserModel> JoinUsers { get; set; }
    /// <summary>
    /// The three file lists need distinct names in that JSON, or a later save replaces an earlier
    /// list.
    /// </summary>
    public List<FileInfoModel> RecordFiles { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
    public List<FileInfoModel> CheckInFiles { get; set; }
}

public class CreateMettingDto
{
    public Guid MettingCategoryId { get; set; }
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

public class UpdateMettingDto : CreateMettingDto
{
}

/// <summary>
/// Paging and sorting come from the base class; category, name and time range are the extra
/// filters.
/// </summary>
public class MettingGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? MettingCategoryId { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// From Times[0] (included) to Times[1] (excluded).
    /// </summary>
    public List<DateTime?> Times { get; set; }
}
