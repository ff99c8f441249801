/*
 * Service contract for team trainings: CRUD with paged listing, a second paged list
 * GetListNoPermissionAsync over the same input, and an unpaged full list; it declares no export.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.TeamTrainings.Dtos;

namespace Zalvotia.Ics.SafetyActivities.TeamTrainings;

public interface ITeamTrainingAppService : ICrudAppService<TeamTrainingDto, Guid, TeamTrainingGetListInput, CreateTeamTrainingDto, UpdateTeamTrainingDto>
{
    Task<PagedResultDto<TeamTrainingDto>> GetListNoPermissionAsync(TeamTrainingGetListInput input);
    Task<ListResultDto<TeamTrainingDto>> GetAllListAsync();
}
