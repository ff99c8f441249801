/*
 * Service contract for training categories: standard CRUD with paged listing, plus
 * GetAllListAsync, which takes no input and returns a ListResultDto that carries no total count.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo;

public interface ITrainingCategoryAppService
    : ICrudAppService<TrainingCategoryDto, Guid, TrainingCategoryGetListInput, CreateTrainingCategoryDto, UpdateTrainingCategoryDto>
{
    Task<ListResultDto<TrainingCategoryDto>> GetAllListAsync();
}
