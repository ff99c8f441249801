/*
 * Service contract for discs categories: standard CRUD with paged listing, plus GetAllListAsync,
 * which takes no input and returns a ListResultDto that carries no total count.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo;

public interface IDiscsCategoryAppService
    : ICrudAppService<DiscsCategoryDto, Guid, DiscsCategoryGetListInput, CreateDiscsCategoryDto, UpdateDiscsCategoryDto>
{
    Task<ListResultDto<DiscsCategoryDto>> GetAllListAsync();
}
