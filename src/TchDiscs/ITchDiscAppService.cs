/*
 * Service contract for TchDisc records: CRUD with paged listing, a second paged list
 * GetListNoPermissionAsync over the same input, an unpaged full list, and a workbook export that
 * returns a file name and address.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.TchDiscs.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.TchDiscs;

public interface ITchDiscAppService : ICrudAppService<TchDiscDto, Guid, TchDiscGetListInput, CreateTchDiscDto, UpdateTchDiscDto>
{
    Task<PagedResultDto<TchDiscDto>> GetListNoPermissionAsync(TchDiscGetListInput input);
    Task<ListResultDto<TchDiscDto>> GetAllListAsync();
    Task<FileInfoModel> GetTchDiscsToExcel(TchDiscGetListInput input);
}
