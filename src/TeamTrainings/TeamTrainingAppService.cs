/*
 * Provides create, read, update and delete for team-training records through ABP's generic
 * CrudAppService, each guarded by a permission policy, and adds two extra listing methods.
 * Standard list queries pass through CreateFilteredQueryAsync for team and time-range filters.
 * GetListNoPermissionAsync builds its own query, filtered only by joined users. Create and update
 * copy joined users and video files onto the entity, and output mapping reads them back under the
 * same "Videos" key, so that key must match on both sides.
 */
using Zalvotia.Ics.SafetyActivities.TeamTrainings.Dtos;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.TeamTrainings;

public class TeamTrainingAppService :
    CrudAppService<TeamTraining, TeamTrainingDto, Guid, TeamTrainingGetListInput, CreateTeamTrainingDto, UpdateTeamTrainingDto>,
    ITeamTrainingAppService
{
    /// <summary>
    /// Reading one record and reading lists share the base policy, while create, update and delete
    /// each need their own child policy.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "SafetyActivities.TeamTraining";
    protected override string GetListPolicyName { get; set; } = "SafetyActivities.TeamTraining";
    protected override string CreatePolicyName { get; set; } = "SafetyActivities.TeamTraining.Create";
    protected override string UpdatePolicyName { get; set; } = "SafetyActivities.TeamTraining.Update";
    protected override string DeletePolicyName { get; set; } = "SafetyActivities.TeamTraining.Delete";

    private readonly ITeamTrainingRepository _repository;

    public TeamTrainingAppService(ITeamTrainingRepository repository)
        : base(repository)
    {
        _repository = repository;
    }

    protected override async Task<IQueryable<TeamTraining>> CreateFilteredQueryAsync(TeamTrainingGetListInput input)
    {
        var source = await base.CreateFilteredQueryAsync(input);

        return source
                .WhereIf(
                    input.TeamId != null,
                    x => x.TeamId == input.TeamId)
                .WhereIf(
                    input.Times != null && input.Times.Count > 1 && input.Times[0] != null,
                    x => x.Time >= input.Times[0] && x.Time < input.Times[1])
                ;
    }

    /// <summary>
    /// Skips authorization and ignores the TeamId and Times filters, because it starts from the raw
    /// repository query instead of CreateFilteredQueryAsync.
    /// </summary>
    [AllowAnonymous]
    public async Task<PagedResultDto<TeamTrainingDto>> GetListNoPermissionAsync(TeamTrainingGetListInput input)
    {
        var query = await _repository.GetQueryableAsync();
        query = query
            .WhereIf(
            input.JoinUserIds != null,
             p => p.JoinUserIds.Contains(input.JoinUserIds));
        // Counted before sorting and paging, so the total covers every matching row, not just the
        // returned page.
        var totalCount = await AsyncExecuter.CountAsync(query);

        query = query
                .OrderBy(input.Sorting ?? "id asc")
                .PageBy(input);

        var entities = await AsyncExecuter.ToListAsync(query);

        var dtos = new List<TeamTrainingDto>();

        foreach (var entity in entities)
        {
            var dto = await MapToGetListOutputDtoAsync(entity);
            dtos.Add(dto);
        }

        return new PagedResultDto<TeamTrainingDto>(
            totalCount,
            dtos
        );
    }

    public async Task<ListResultDto<TeamTrainingDto>> GetAllListAsync()
    {
        // As a custom method it must check the GetList policy itself; it then loads every record
        // with no paging or filtering.
        await CheckGetListPolicyAsync();
        var data = await _repository.GetListAsync();
        return new ListResultDto<TeamTrainingDto>(
            ObjectMapper.Map<List<TeamTraining>, List<TeamTrainingDto>>(data)
        );
    }

    protected override async Task<TeamTraining> MapToEntityAsync(CreateTeamTrainingDto createInput)
    {
        var trainingSafety = await base.MapToEntityAsync(createInput);

        trainingSafety.SetJoinUsers(createInput.JoinUsers);
        trainingSafety.SetFlieModels("Videos",createInput.VideoFiles);

        return trainingSafety;
    }

    protected override async Task MapToEntityAsync(UpdateTeamTrainingDto updateInput, TeamTraining entity)
    {
        entity.SetJoinUsers(updateInput.JoinUsers);
        entity.SetFlieModels("Videos",updateInput.VideoFiles);

        await base.MapToEntityAsync(updateInput, entity);
    }

    protected override async Task<TeamTrainingDto> MapToGetOutputDtoAsync(TeamTraining entity)
    {
        var dto = await base.MapToGetOutputDtoAsync(entity);

        dto.JoinUsers = entity.GetJoinUsers();
        dto.VideoFiles = entity.GetFileModels("Videos");

        return dto;
    }
}
