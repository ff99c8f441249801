/*
 * Provides create, read, update, delete, filtered listing, an anonymous list and an Excel export
 * for TchDisc records on top of the ABP CrudAppService. Create and update copy join users and
 * three file groups, keyed "Flies", "Videos" and "CheckIns", into the entity, and
 * MapToGetOutputDtoAsync reads them back through the service provider, so the keys must match on
 * both sides. CreateFilteredQueryAsync feeds the base paged list and the export, while
 * GetListNoPermissionAsync builds its own query without those filters.
 */
using Zalvotia.Ics.SafetyActivities.FileManage;
using Zalvotia.Ics.SafetyActivities.TchDiscs.Dtos;
using Zalvotia.Ics.SafetyActivities.TchDiscs.Exporting;
using Zalvotia.Ics.StaffManagement.Staffs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Microsoft.AspNetCore.Authorization;
namespace Zalvotia.Ics.SafetyActivities.TchDiscs
{
    public class TchDiscAppService : CrudAppService<
        TchDisc,
        TchDiscDto,
        Guid,
        TchDiscGetListInput,
        CreateTchDiscDto,
        UpdateTchDiscDto>,
        ITchDiscAppService
    {
        /// <summary>
        /// Get and GetList share one base policy, while create, update and delete each need their
        /// own child policy.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "SafetyActivities.TchDisc";
        protected override string GetListPolicyName { get; set; } = "SafetyActivities.TchDisc";
        protected override string CreatePolicyName { get; set; } = "SafetyActivities.TchDisc.Create";
        protected override string UpdatePolicyName { get; set; } = "SafetyActivities.TchDisc.Update";
        protected override string DeletePolicyName { get; set; } = "SafetyActivities.TchDisc.Delete";

        private readonly ITchDiscRepository _repository;
        private readonly ITchDiscExcelExporter _tchDiscExcelExporter;
        private readonly IServiceProvider _serviceProvider;
        public TchDiscAppService(ITchDiscRepository repository, ITchDiscExcelExporter tchDiscExcelExporter, IServiceProvider serviceProvider)
            : base(repository)
        {
            _repository = repository;
            _tchDiscExcelExporter = tchDiscExcelExporter;
            _serviceProvider = serviceProvider;
        }
        protected override async Task<IQueryable<TchDisc>> CreateFilteredQueryAsync(TchDiscGetListInput input)  //过滤(按条件过滤)
        {
            var query = await base.CreateFilteredQueryAsync(input);

            // Each filter applies only when its input is given. The time filter needs at least two
            // entries and a non-null first one. The range includes Times[0] and excludes Times[1],
            // so a record whose Time equals Times[1] is left out.
            query = query.WhereIf(
                   input.DiscsCategoryId.HasValue,
                   x => x.DiscsCategoryId == input.DiscsCategoryId
               )
               .WhereIf(
                   !input.Name.IsNullOrWhiteSpace(),
                   x => x.Name.Contains(input.Name)
               )
               .WhereIf(
                   input.Times != null && input.Times.Count > 1 && input.Times[0].HasValue,
                   x => x.Time >= input.Times[0] && x.Time < input.Times[1]
               )
               ;
            return query;
        }
        [AllowAnonymous] //允许匿名访问(没有当前方法权限访问权限，也可以访问)
        public async Task<PagedResultDto<TchDiscDto>> GetListNoPermissionAsync(TchDiscGetListInput input)
        {
            // Starts from the raw repository queryable, so the category, name and time filters do
            // not apply. The only filter keeps records whose JoinUserIds contains the input's
            // JoinUserIds.
            var query = await _repository.GetQueryableAsync();

            query = query
                       .WhereIf(
                           input.JoinUserIds != null,
                           p => p.JoinUserIds.Contains(input.JoinUserIds)
                       );

            // The count is taken before paging, so totalCount is every match, not the size of the
            // returned page.
            var totalCount = await AsyncExecuter.CountAsync(query);

            // Sorting is a dynamic LINQ string, and "id asc" is used when none is given.
            query = query.OrderBy(input.Sorting ?? "id asc")
                .PageBy(input);

            var list = await AsyncExecuter.ToListAsync(query);
            var result = new List<TchDiscDto>();
            foreach (var entity in list)
            {
                // Each entity goes through the overridable list mapper one at a time, awaited in
                // order.
                var dto = await MapToGetListOutputDtoAsync(entity);
                result.Add(dto);
            }

            return new PagedResultDto<TchDiscDto>(
                totalCount,
                result
            );
        }

        /// <summary>
        /// 所有的列表
        /// </summary>
        /// <returns></returns>
        public async Task<ListResultDto<TchDiscDto>> GetAllListAsync()
        {
            // Returns every record, with no filtering or paging, after the same policy check as
            // the paged list. It maps with ObjectMapper rather than the overridden output mappers.
            await CheckGetListPolicyAsync();
            var list = await _repository.GetListAsync();

            return new ListResultDto<TchDiscDto>(
                ObjectMapper.Map<List<TchDisc>, List<TchDiscDto>>(list)
            );
        }

        protected override async Task<TchDisc> MapToEntityAsync(CreateTchDiscDto createInput)
        {
            // The base mapping builds the entity first, and the join users and file groups are
            // then set on it.
            var entity = await base.MapToEntityAsync(createInput);
            entity.SetJoinUsers(createInput.JoinUsers);
            entity.SetFlieModels("Flies", createInput.RecordFiles);
            entity.SetFlieModels("Videos", createInput.VideoFiles);
            entity.SetFlieModels("CheckIns", createInput.CheckInFiles);
            return entity;
        }

        protected override async Task MapToEntityAsync(UpdateTchDiscDto updateInput, TchDisc entity)
        {
            // Here the custom setters run before the base mapping, which is the reverse of the
            // create path.
            entity.SetJoinUsers(updateInput.JoinUsers);
            entity.SetFlieModels("Flies", updateInput.RecordFiles);
            entity.SetFlieModels("Videos", updateInput.VideoFiles);
            entity.SetFlieModels("CheckIns", updateInput.CheckInFiles);
            await base.MapToEntityAsync(updateInput, entity);
        }


        protected override async Task<TchDiscDto> MapToGetOutputDtoAsync(TchDisc entity)
        {
            var disc = await base.MapToGetOutputDtoAsync(entity);
            disc.JoinUsers = entity.GetJoinUsers(_serviceProvider);
            disc.RecordFiles = entity.GetFileModels("Flies", _serviceProvider);
            disc.VideoFiles = entity.GetFileModels("Videos", _serviceProvider);
            disc.CheckInFiles = entity.GetFileModels("CheckIns", _serviceProvider);
            return disc;
        }



        /// <summary>
        ///导出Excel
        /// </summary>
        /// <returns>当前页导出为Excel</returns>
        public async Task<FileInfoModel> GetTchDiscsToExcel(TchDiscGetListInput input)
        {
            await CheckGetListPolicyAsync();
            // The export reuses the list filters but applies no sorting or paging, so every
            // matching record is loaded and exported.
            var query = await CreateFilteredQueryAsync(input);

            var list = await AsyncExecuter.ToListAsync(query);
            var dtos = ObjectMapper.Map<List<TchDisc>, List<TchDiscDto>>(list);
            return await _tchDiscExcelExporter.ExportToFile(dtos);
        }
    }
}
