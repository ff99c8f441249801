/*
 * Carries special activities through their service: a read DTO with its id, a create input, an
 * update input identical to create, and a paged, sortable list query filtered by No and Name.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.SpecialActivities.Dtos;

public class SpecialActivityDto : EntityDto<Guid>
{
    public string No { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// This is the only list the activity carries; on the entity it can be kept only in the
    /// inherited ExtraProperties JSON.
    /// </summary>
    public List<FileInfoModel> FileModels { get; set; }
}

public class CreateSpecialActivityDto
{
    public string No { get; set; }
    public string Name { get; set; }
    public List<FileInfoModel> FileModels { get; set; }
}

public class UpdateSpecialActivityDto : CreateSpecialActivityDto
{
}

public class SpecialActivityGetListInput : PagedAndSortedResultRequestDto
{
    public string No { get; set; }
    public string Name { get; set; }
}
