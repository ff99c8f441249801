/*
 * Service contract that reads data typed by the staff management module's DTOs. It returns
 * departments, posts, staff and teams as whole lists, and departments can also be filtered by
 * category id. A separate lookup turns a department category's No into that category's Guid.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.StaffManagement.BaseInfo.Dtos;
using Zalvotia.Ics.StaffManagement.StaffManage.Dtos;

namespace Zalvotia.Ics.SafetyActivities.Common;

public interface IStaffManagementAppService : IApplicationService
{
    Task<ListResultDto<DepartmentInfoDto>> GetAllDepartmentInfoListByCategoryIdAsync(Guid departmentCategoryId);
    Task<ListResultDto<PostInfoDto>> GetAllPostListAsync();
    Task<ListResultDto<StaffInfoDto>> GetAllStaffListAsync();
    Task<ListResultDto<TeamInfoDto>> GetAllTeamListAsync();
    Task<Guid> QueryDepartmentCategoryIdByNoAsync(string no);
    Task<ListResultDto<DepartmentInfoDto>> GetAllDepartmentListAsync();
}
