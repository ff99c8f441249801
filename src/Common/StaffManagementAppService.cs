/*
 * Exposes staff-management lookups to the SafetyActivities module: staff, posts, teams,
 * departments and department categories. Each method forwards its call unchanged to the matching
 * injected application service. No method adds filtering, mapping or state, so results,
 * permissions and exceptions are those of the wrapped service. A caller can get departments by
 * category number in two steps: resolve the number with QueryDepartmentCategoryIdByNoAsync, then
 * pass the returned id to GetAllDepartmentInfoListByCategoryIdAsync.
 */
using Zalvotia.Ics.StaffManagement.BaseInfo;
using Zalvotia.Ics.StaffManagement.BaseInfo.Dtos;
using Zalvotia.Ics.StaffManagement.StaffManage;
using Zalvotia.Ics.StaffManagement.StaffManage.Dtos;
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SafetyActivities.Common
{
    public class StaffManagementAppService : SafetyActivitiesAppService, IStaffManagementAppService
    {
        private readonly IStaffInfoAppService _staffInfoAppService;
        private readonly IPostInfoAppService _postInfoAppService;
        private readonly IDepartmentCategoryAppService _departmentCategoryAppService;
        private readonly IDepartmentInfoAppService _departmentInfoAppService;
        private readonly ITeamInfoAppService _teamInfoAppService;

        /// <summary>
        /// Each dependency is only stored here and is held for the service's lifetime.
        /// </summary>
        public StaffManagementAppService(IStaffInfoAppService staffInfoAppService, IPostInfoAppService postInfoAppService, IDepartmentCategoryAppService departmentCategoryAppService, IDepartmentInfoAppService departmentInfoAppService, ITeamInfoAppService teamInfoAppService)
        {
            _staffInfoAppService = staffInfoAppService;
            _postInfoAppService = postInfoAppService;
            _departmentCategoryAppService = departmentCategoryAppService;
            _departmentInfoAppService = departmentInfoAppService;
            _teamInfoAppService = teamInfoAppService;
        }

        /// <summary>
        /// The category id is passed through as given, so an id with no departments yields whatever
        /// the department service returns for it.
        /// </summary>
        public async Task<ListResultDto<DepartmentInfoDto>> GetAllDepartmentInfoListByCategoryIdAsync(Guid departmentCategoryId)
        {
            return await _departmentInfoAppService.GetAllListByCategoryIdAsync(departmentCategoryId);
        }

        public async Task<ListResultDto<PostInfoDto>> GetAllPostListAsync()
        {
            return await _postInfoAppService.GetAllListAsync();
        }

        public async Task<ListResultDto<StaffInfoDto>> GetAllStaffListAsync()
        {
            return await _staffInfoAppService.GetAllListAsync();
        }

        public async Task<ListResultDto<TeamInfoDto>> GetAllTeamListAsync()
        {
            return await _teamInfoAppService.GetAllListAsync();
        }

        /// <summary>
        /// What comes back for an unknown or blank number depends wholly on QueryIdByNoAsync.
        /// </summary>
        public async Task<Guid> QueryDepartmentCategoryIdByNoAsync(string no)
        {
            return await _departmentCategoryAppService.QueryIdByNoAsync(no);
        }

        /// <summary>
        /// Unlike the category-filtered lookup above, this returns departments of every category.
        /// </summary>
        public async Task<ListResultDto<DepartmentInfoDto>> GetAllDepartmentListAsync()
        {
            return await _departmentInfoAppService.GetAllListAsync();
        }
    }
}
