/*
 * Handles create, read, update, delete and listing for DiscsCategory records through the ABP
 * CrudAppService base, which checks the policy-name properties before each matching operation.
 * CreateFilteredQueryAsync narrows the base paged query by substring matches on Name and No.
 * GetAllListAsync skips paging and filtering to return every record, after the same
 * list-permission check.
 */
using Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;
using Zalvotia.Ics.SafetyActivities.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo
{
    /// <summary>
    /// 相关方类型管理
    /// </summary>
    public class DiscsCategoryAppService : CrudAppService<DiscsCategory, DiscsCategoryDto, Guid, DiscsCategoryGetListInput, CreateDiscsCategoryDto, UpdateDiscsCategoryDto>, IDiscsCategoryAppService
    {
        /// <summary>
        /// This is the same instance passed to the base constructor, kept here so GetAllListAsync
        /// can read from it directly.
        /// </summary>
        private readonly IDiscsCategoryRepository _repository;
        /// <summary>
        /// Reading one record and listing share this policy, so one view grant covers both.
        /// </summary>
        protected override string? GetPolicyName { get; set; } = "SafetyActivities.DiscsCategory";
        protected override string? GetListPolicyName { get; set; } = "SafetyActivities.DiscsCategory";
        protected override string? CreatePolicyName { get; set; } = "SafetyActivities.DiscsCategory.Create";
        protected override string? UpdatePolicyName { get; set; } = "SafetyActivities.DiscsCategory.Update";
        protected override string? DeletePolicyName { get; set; } = "SafetyActivities.DiscsCategory.Delete";

        public DiscsCategoryAppService(IDiscsCategoryRepository repository) : base(repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Each filter applies only when its input is non-blank. When both are given they combine
        /// as AND: Name "A" with No "01" keeps only records whose Name contains "A" and whose No
        /// contains "01".
        /// </summary>
        protected override async Task<IQueryable<DiscsCategory>> CreateFilteredQueryAsync(DiscsCategoryGetListInput input)
        {
            return (await base.CreateFilteredQueryAsync(input))
                        .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
                        .WhereIf(!input.No.IsNullOrWhiteSpace(), x => x.No.Contains(input.No));
        }

        public async Task<ListResultDto<DiscsCategoryDto>> GetAllListAsync()
        {
            // The check is explicit because this method runs outside the base CRUD methods that
            // would otherwise apply the policy.
            await CheckGetListPolicyAsync();
            List<DiscsCategory> all = await _repository.GetListAsync();
            return new ListResultDto<DiscsCategoryDto>(ObjectMapper.Map<List<DiscsCategory>, List<DiscsCategoryDto>>(all));
        }
    }
}
