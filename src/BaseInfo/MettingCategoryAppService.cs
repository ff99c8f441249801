/*
 * Provides ABP's inherited create, read, update, delete and paged-list operations for
 * MettingCategory records, each gated by the policy names set below. Paged lists pass through the
 * overridden filter, which narrows by name and number text. GetAllListAsync instead returns every
 * record, unpaged and unfiltered, under the read policy.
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

public class MettingCategoryAppService : CrudAppService<MettingCategory, MettingCategoryDto, Guid, MettingCategoryGetListInput, CreateMettingCategoryDto, UpdateMettingCategoryDto>,
    IMettingCategoryAppService
{
    private readonly IMettingCategoryRepository _repository;
    /// <summary>
    /// Reading one record and listing share a single policy, so only writes need the more specific
    /// permissions.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "SafetyActivities.MettingCategory";
    protected override string GetListPolicyName { get; set; } = "SafetyActivities.MettingCategory";
    protected override string CreatePolicyName { get; set; } = "SafetyActivities.MettingCategory.Create";
    protected override string UpdatePolicyName { get; set; } = "SafetyActivities.MettingCategory.Update";
    protected override string DeletePolicyName { get; set; } = "SafetyActivities.MettingCategory.Delete";

    public MettingCategoryAppService(IMettingCategoryRepository repository) : base(repository)
    {
        _repository = repository;
    }

    protected override async Task<IQueryable<MettingCategory>> CreateFilteredQueryAsync(MettingCategoryGetListInput input)
    {
        // Each filter applies only when its input holds non-whitespace text, and matches by
        // substring. For Name "fire" with a blank No, only the Name condition is added; with both
        // blank, the base query is returned unchanged.
        return (await base.CreateFilteredQueryAsync(input)).WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
                                                           .WhereIf(!input.No.IsNullOrWhiteSpace(), x => x.No.Contains(input.No));
    }

    public async Task<ListResultDto<MettingCategoryDto>> GetAllListAsync()
    {
        // The permission check is explicit because this method reads the repository directly
        // rather than going through the base list method.
        await CheckGetListPolicyAsync();
        var list = await _repository.GetListAsync();
        return new ListResultDto<MettingCategoryDto>(ObjectMapper.Map<List<MettingCategory>, List<MettingCategoryDto>>(list));
    }
}
