/*
 * Service contract for mettings: CRUD with paged listing, an unpaged full list, and an export that
 * returns the name and download address of a generated workbook.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.FileManage;
using Zalvotia.Ics.SafetyActivities.Mettings.Dtos;

namespace Zalvotia.Ics.SafetyActivities.Mettings;

public interface IMettingAppService : ICrudAppService<MettingDto, Guid, MettingGetListInput, CreateMettingDto, UpdateMettingDto>
{
    Task<ListResultDto<MettingDto>> GetAllListAsync();
    Task<FileInfoModel> GetMettingsToExcel(MettingGetListInput input);
}
