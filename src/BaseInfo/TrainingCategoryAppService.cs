/*
 * Serves TrainingCategory records through ABP's inherited CRUD operations, each guarded by the
 * permission names configured below. Paged listing is narrowed by the overridden filter on name
 * and number text. GetAllListAsync returns the full set without paging or filtering, after
 * checking the list permission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo;

public class TrainingCategoryAppService : CrudAppService<TrainingCategory, TrainingCategoryDto, Guid, TrainingCategoryGetListInput, CreateTrainingCategoryDto, UpdateTrainingCategoryDto>,
    ITrainingCategoryAppService
{
    private readonly ITrainingCategoryRepository _repository;
    /// <summary>
    /// Get and GetList use the same policy, so read access is one grant, while create, update and
    /// delete each require their own.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "SafetyActivities.TrainingCategory";
    protected override string GetListPolicyName { get; set; } = "SafetyActivities.TrainingCategory";
    protected override string CreatePolicyName { get; set; } = "SafetyActivities.TrainingCategory.Create";
    protected override string UpdatePolicyName { get; set; } = "SafetyActivities.TrainingCategory.Update";
    protected override string DeletePolicyName { get; set; } = "SafetyActivities.TrainingCategory.Delete";

    public TrainingCategoryAppService(ITrainingCategoryRepository repository) : base(repository)
    {
        _repository = repository;
    }

    protected override async Task<IQueryable<TrainingCategory>> CreateFilteredQueryAsync(TrainingCategoryGetListInput input)
    {
        // A filter is added only for inputs with non-whitespace text, and it matches substrings.
        // No "A1" with an empty Name keeps records whose No contains "A1"; two blank inputs leave
        // the query unfiltered.
        return (await base.CreateFilteredQueryAsync(input)).WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
                                                           .WhereIf(!input.No.IsNullOrWhiteSpace(), x => x.No.Contains(input.No));
    }

    public async Task<ListResultDto<TrainingCategoryDto>> GetAllListAsync()
    {
        // The check is needed here since the repository is queried directly, bypassing the base
        // list method that would otherwise enforce it.
        await CheckGetListPolicyAsync();
        var list = await _repository.GetListAsync();
        return new ListResultDto<TrainingCategoryDto>(ObjectMapper.Map<List<TrainingCategory>, List<TrainingCategoryDto>>(list));
    }
}
