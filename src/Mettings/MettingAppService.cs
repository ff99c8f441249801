/*
 * Provides create, read, update, delete, list and Excel export for Metting records, with
 * permission checks by policy name. Listing and export share one filtered query. On create and
 * update, the service writes the join users and three file lists onto the entity under fixed
 * string keys. It reads them back with the same keys when building the output DTO. Because of
 * this, the keys "Flies", "Videos" and "CheckIns" must stay identical on both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.SafetyActivities.Permissions;
using Zalvotia.Ics.SafetyActivities.Mettings.Dtos;
using Zalvotia.Ics.SafetyActivities.Mettings.Exporting;
using Zalvotia.Ics.SafetyActivities.FileManage;
using Volo.Abp.Application.Dtos;
namespace Zalvotia.Ics.SafetyActivities.Mettings
{
    public class MettingAppService : CrudAppService<Metting, MettingDto, Guid, MettingGetListInput, CreateMettingDto, UpdateMettingDto>, IMettingAppService
    {
        /// <summary>
        /// Single reads and list reads share one policy, while create, update and delete each
        /// require their own stricter policy.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "SafetyActivities.Metting";
        protected override string GetListPolicyName { get; set; } = "SafetyActivities.Metting";
        protected override string CreatePolicyName { get; set; } = "SafetyActivities.Metting.Create";
        protected override string UpdatePolicyName { get; set; } = "SafetyActivities.Metting.Update";
        protected override string DeletePolicyName { get; set; } = "SafetyActivities.Metting.Delete";
        private readonly IMettingExcelExporter _mettingExcelExporter;
        private readonly IMettingRepository _repository;
        private readonly IServiceProvider _serviceProvider;
        public MettingAppService(IMettingRepository repository, IMettingExcelExporter mettingExcelExporter,
            IServiceProvider serviceProvider) : base(repository)
        {
            _repository = repository;
            _mettingExcelExporter = mettingExcelExporter;
            _serviceProvider = serviceProvider;
        }
        /// <summary>
        /// Each filter is added only when its input is present, so an empty input returns the
        /// unfiltered base query.
        /// </summary>
        protected override async Task<IQueryable<Metting>> CreateFilteredQueryAsync(MettingGetListInput input)
        {
            var query = await base.CreateFilteredQueryAsync(input);
            query = query
                .WhereIf(input.MettingCategoryId.HasValue, x => x.MettingCategoryId == input.MettingCategoryId)
                .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
                .WhereIf(input.Times != null && input.Times.Count > 1 && input.Times[0] != null, x => x.Time >= input.Times[0] && x.Time < input.Times[1]);
            return query;
        }
        /// <summary>
        /// Returns every record with no filter, sorting or paging, after the same permission check
        /// as the paged list.
        /// </summary>
        public virtual async Task<ListResultDto<MettingDto>> GetAllListAsync()
        {
            await CheckGetListPolicyAsync();
            var list = await _repository.GetListAsync();
            return new ListResultDto<MettingDto>(ObjectMapper.Map<List<Metting>, List<MettingDto>>(list));
        }
        /// <summary>
        /// The base call maps the plain fields first, and the joined collections are then stored on
        /// the new entity.
        /// </summary>
        protected override async Task<Metting> MapToEntityAsync(CreateMettingDto createInput)
        {
            var entity = await base.MapToEntityAsync(createInput);
            entity.SetJoinUsers(createInput.JoinUsers);
            entity.SetFlieModels("Flies", createInput.RecordFiles);
            entity.SetFlieModels("Videos", createInput.VideoFiles);
            entity.SetFlieModels("CheckIns", createInput.CheckInFiles);
            return entity;
        }
        /// <summary>
        /// The collections are set before the base mapping runs, so the base mapping is applied
        /// after them.
        /// </summary>
        protected override async Task MapToEntityAsync(UpdateMettingDto updateInput, Metting entity)
        {
            entity.SetJoinUsers(updateInput.JoinUsers);
            entity.SetFlieModels("Flies", updateInput.RecordFiles);
            entity.SetFlieModels("Videos", updateInput.VideoFiles);
            entity.SetFlieModels("CheckIns", updateInput.CheckInFiles);
            await base.MapToEntityAsync(updateInput, entity);
        }
        /// <summary>
        /// The service provider is passed along so the entity can resolve the stored users and
        /// files into DTO form.
        /// </summary>
        protected override async Task<MettingDto> MapToGetOutputDtoAsync(Metting entity)
        {
            var ret = await base.MapToGetOutputDtoAsync(entity);
            ret.JoinUsers = entity.GetJoinUsers(_serviceProvider);
            ret.RecordFiles = entity.GetFileModels("Flies", _serviceProvider);
            ret.VideoFiles = entity.GetFileModels("Videos", _serviceProvider);
            ret.CheckInFiles = entity.GetFileModels("CheckIns", _serviceProvider);
            return ret;
        }
        /// <summary>
        /// Uses the same filters as the paged list but exports every matching row, unpaged and
        /// unsorted.
        /// </summary>
        public async Task<FileInfoModel> GetMettingsToExcel(MettingGetListInput input)
        {
            await CheckGetListPolicyAsync();
            var query = await CreateFilteredQueryAsync(input);
            var entities = await AsyncExecuter.ToListAsync(query);
            // The mapping here does not go through MapToGetOutputDtoAsync, so this method does not
            // add the join-user and file fields.
            var entitydtos = ObjectMapper.Map<List<Metting>, List<MettingDto>>(entities);
            return await _mettingExcelExporter.ExportToFile(entitydtos);
        }
    }
}
