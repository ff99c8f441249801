/*
 * Carries training categories through their service: a read DTO with its id, a create input, an
 * update input identical to create, and a paged, sortable list query with Name and No filters.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;

public class TrainingCategoryDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string No { get; set; }
}

public class CreateTrainingCategoryDto
{
    public string Name { get; set; }
    public string No { get; set; }
}

public class UpdateTrainingCategoryDto : CreateTrainingCategoryDto
{
}

public class TrainingCategoryGetListInput : PagedAndSortedResultRequestDto
{
    public string Name { get; set; }
    public string No { get; set; }
}
