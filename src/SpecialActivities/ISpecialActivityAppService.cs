/*
 * Service contract for special activities: standard CRUD with paged listing, plus GetAllListAsync,
 * which takes no input and returns the full list with no total count.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.SpecialActivities.Dtos;

namespace Zalvotia.Ics.SafetyActivities.SpecialActivities;

public interface ISpecialActivityAppService : ICrudAppService<SpecialActivityDto, Guid, SpecialActivityGetListInput, CreateSpecialActivityDto, UpdateSpecialActivityDto>
{
    Task<ListResultDto<SpecialActivityDto>> GetAllListAsync();
}
