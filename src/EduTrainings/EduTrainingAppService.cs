/*
 * Serves education-training records with create, read, update, delete, filtered paging, an
 * unfiltered full list and an Excel export, built on ABP's CrudAppService. On create and update,
 * join users and three file groups are copied from the input DTO onto the entity under the keys
 * "Flies", "Videos" and "CheckIns". The single-record read resolves these back through the
 * injected service provider. The export reuses the same filter query as the permission-checked
 * paged list. GetListNoPermissionAsync builds its own query and skips permission checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Zalvotia.Ics.SafetyActivities.EduTrainings.Dtos;
using Zalvotia.Ics.SafetyActivities.EduTrainings.Exporting;
using Zalvotia.Ics.SafetyActivities.FileManage;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.EduTrainings
{
    public class EduTrainingAppService :
        CrudAppService<EduTraining,
        EduTrainingDto,
        Guid,
        EduTrainingGetListInput,
        CreateEduTrainingDto,
        UpdateEduTrainingDto>,
        IEduTrainingAppService
    {
        private readonly IEduTrainingExcelExporter _eduTrainingExcelExporter;
        private readonly IEduTrainingRepository _repository;
        /// <summary>
        /// Passed to the entity getters when a single-record DTO is built, so that join users and
        /// files can be resolved.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Get and GetList share one policy, while Create, Update and Delete each need their own;
        /// the base class checks these for its CRUD methods.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "SafetyActivities.EduTraining";
        protected override string GetListPolicyName { get; set; } = "SafetyActivities.EduTraining";
        protected override string CreatePolicyName { get; set; } = "SafetyActivities.EduTraining.Create";
        protected override string UpdatePolicyName { get; set; } = "SafetyActivities.EduTraining.Update";
        protected override string DeletePolicyName { get; set; } = "SafetyActivities.EduTraining.Delete";

        public EduTrainingAppService(IEduTrainingRepository repository,
            IEduTrainingExcelExporter eduTrainingExcelExporter,
            IServiceProvider serviceProvider) : base(repository)
        {
            _repository = repository;
            _eduTrainingExcelExporter = eduTrainingExcelExporter;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Adds three optional filters to the base query: exact category, name substring, and a
        /// time window that includes the start and excludes the end. For example, with Times =
        /// [start, end], a record timed exactly at end is excluded. The window applies only when at
        /// least two times are given and the first is not null.
        /// </summary>
        protected override async Task<IQueryable<EduTraining>> CreateFilteredQueryAsync(EduTrainingGetListInput input)
        {
            var query = await base.CreateFilteredQueryAsync(input);

            query = query
                .WhereIf(input.TrainingCategoryId != null, x => x.TrainingCategoryId == input.TrainingCategoryId)
                .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
                .WhereIf(input.Times != null && input.Times.Count > 1 && input.Times[0] != null, x => x.Time >= input.Times[0] && x.Time < input.Times[1]);

            return query;
        }
        /// <summary>
        /// Anonymous and with no policy check. Only JoinUserIds from the input filters the rows, so
        /// the category, name and time filters are ignored.
        /// </summary>
        [AllowAnonymous]
        public async Task<PagedResultDto<EduTrainingDto>> GetListNoPermissionAsync(EduTrainingGetListInput input)
        {
            var query = await this._repository.GetQueryableAsync();


            query = query
                .WhereIf(input.JoinUserIds != null, p => p.JoinUserIds.Contains(input.JoinUserIds));

            // Counted before sorting and paging, so the total covers every matching row and not
            // just one page.
            var totalCount = await AsyncExecuter.CountAsync(query);

            // The sort string is parsed by Dynamic LINQ and falls back to ascending id when none
            // is given.
            query = query.OrderBy(input.Sorting ?? "id asc");

            query = query.PageBy(input);

            var entities = await AsyncExecuter.ToListAsync(query);
            var dtos = new List<EduTrainingDto>();
            foreach (var entity in entities)
            {

                var dto = await MapToGetListOutputDtoAsync(entity);
                dtos.Add(dto);

            }

            return new PagedResultDto<EduTrainingDto>(totalCount, dtos);
        }

        /// <summary>
        /// Loads every record with no filter or paging after the list policy check. It maps with
        /// ObjectMapper directly, so the join-user and file lists filled in MapToGetOutputDtoAsync
        /// are not set here.
        /// </summary>
        public async Task<ListResultDto<EduTrainingDto>> GetAllListAsync()
        {
            await CheckGetListPolicyAsync();
            var entities = await Repository.GetListAsync();
            return new ListResultDto<EduTrainingDto>(
                ObjectMapper.Map<List<EduTraining>, List<EduTrainingDto>>(entities)
            );
        }
        /// <summary>
        /// The base mapping runs first, then the collections are stored. The three keys must match
        /// those read in MapToGetOutputDtoAsync, or the files will not come back on read.
        /// </summary>
        protected override async Task<EduTraining> MapToEntityAsync(CreateEduTrainingDto createInput)
        {
            var entity = await base.MapToEntityAsync(createInput);
            entity.SetJoinUsers(createInput.JoinUsers);
            entity.SetFlieModels("Flies", createInput.RecordFiles);
            entity.SetFlieModels("Videos", createInput.VideoFiles);
            entity.SetFlieModels("CheckIns", createInput.CheckInFiles);
            return entity;
        }
        /// <summary>
        /// Collections are replaced from the DTO before the base copies the remaining mapped
        /// properties onto the tracked entity.
        /// </summary>
        protected override async Task MapToEntityAsync(UpdateEduTrainingDto updateInput, EduTraining entity)
        {
            entity.SetJoinUsers(updateInput.JoinUsers);
            entity.SetFlieModels("Flies", updateInput.RecordFiles);
            entity.SetFlieModels("Videos", updateInput.VideoFiles);
            entity.SetFlieModels("CheckIns", updateInput.CheckInFiles);
            await base.MapToEntityAsync(updateInput, entity);
        }
        protected override async Task<EduTrainingDto> MapToGetOutputDtoAsync(EduTraining entity)
        {
            var dto= await base.MapToGetOutputDtoAsync(entity);
            dto.JoinUsers = entity.GetJoinUsers(_serviceProvider);
            dto.RecordFiles = entity.GetFileModels("Flies",_serviceProvider);
            dto.VideoFiles = entity.GetFileModels("Videos", _serviceProvider);
            dto.CheckInFiles = entity.GetFileModels("CheckIns", _serviceProvider);
            return dto;
        }

        /// <summary>
        /// Applies the same filters as the paged list but without paging, so every matching record
        /// is passed to the exporter.
        /// </summary>
        public async Task<FileInfoModel> GetEduTrainingsToExcel(EduTrainingGetListInput input)
        {
            await CheckGetListPolicyAsync();
            var exportQuery = await CreateFilteredQueryAsync(input);
            var eduTrainings = await AsyncExecuter.ToListAsync(exportQuery);
            var items = ObjectMapper.Map<List<EduTraining>, List<EduTrainingDto>>(eduTrainings);
            return await _eduTrainingExcelExporter.ExportToFile(items);
        }
    }
}
