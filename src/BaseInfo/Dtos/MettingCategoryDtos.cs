/*
 * Carries metting categories through their service: a read DTO with its id, a create input, an
 * update input identical to create, and a paged, sortable list query with Name and No filters.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;

public class MettingCategoryDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string No { get; set; }
}

public class CreateMettingCategoryDto
{
    public string Name { get; set; }
    public string No { get; set; }
}

public class UpdateMettingCategoryDto : CreateMettingCategoryDto
{
}

public class MettingCategoryGetListInput : PagedAndSortedResultRequestDto
{
    public string Name { get; set; }
    public string No { get; set; }
}
