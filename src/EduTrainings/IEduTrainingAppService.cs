/*
 * Service contract for trainings: CRUD with paged listing, a second paged list
 * GetListNoPermissionAsync over the same input, an unpaged full list, and an export that returns
 * the name and download address of a generated workbook.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.EduTrainings.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.EduTrainings;

public interface IEduTrainingAppService
    : ICrudAppService<EduTrainingDto, Guid, EduTrainingGetListInput, CreateEduTrainingDto, UpdateEduTrainingDto>
{
    Task<PagedResultDto<EduTrainingDto>> GetListNoPermissionAsync(EduTrainingGetListInput input);
    Task<ListResultDto<EduTrainingDto>> GetAllListAsync();
    Task<FileInfoModel> GetEduTrainingsToExcel(EduTrainingGetListInput input);
}
