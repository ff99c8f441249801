// Stand-in for the staff management module (Zalvotia.Ics.StaffManagement), which is not part of this
// project: its lookups select from staff-data.json, an editable file copied beside the program.
using System.Text.Json;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.StaffManagement.BaseInfo.Dtos;
using Zalvotia.Ics.StaffManagement.StaffManage.Dtos;
using Zalvotia.Ics.StaffManagement.Staffs;

namespace Zalvotia.Ics.StaffManagement.StaffManage.Dtos
{
    public class StaffInfoDto : EntityDto<Guid>
    {
        public string No { get; set; } = "";
        public string Name { get; set; } = "";
        public Guid? PostId { get; set; }
        public Guid? TeamId { get; set; }
        public Guid? DepartmentId { get; set; }
    }

    public class PostInfoDto : EntityDto<Guid>
    {
        public string Name { get; set; } = "";
    }

    public class TeamInfoDto : EntityDto<Guid>
    {
        public string Name { get; set; } = "";
        public Guid? DepartmentId { get; set; }
    }
}

namespace Zalvotia.Ics.StaffManagement.BaseInfo.Dtos
{
    public class DepartmentCategoryDto : EntityDto<Guid>
    {
        public string No { get; set; } = "";
        public string Name { get; set; } = "";
    }

    public class DepartmentInfoDto : EntityDto<Guid>
    {
        public string Name { get; set; } = "";
        public Guid DepartmentCategoryId { get; set; }
    }
}

namespace Zalvotia.Ics.StaffManagement.Staffs
{
    public class StaffManagementData
    {
        public List<StaffInfoDto> Staffs { get; set; } = new();
        public List<PostInfoDto> Posts { get; set; } = new();
        public List<TeamInfoDto> Teams { get; set; } = new();
        public List<DepartmentCategoryDto> DepartmentCategories { get; set; } = new();
        public List<DepartmentInfoDto> Departments { get; set; } = new();

        public static StaffManagementData Read()
        {
            var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "staff-data.json"));
            return JsonSerializer.Deserialize<StaffManagementData>(json, JsonSerializerOptions.Web)!;
        }
    }
}

namespace Zalvotia.Ics.StaffManagement.StaffManage
{
    public interface IStaffInfoAppService
    {
        Task<ListResultDto<StaffInfoDto>> GetAllListAsync();
    }

    public interface IPostInfoAppService
    {
        Task<ListResultDto<PostInfoDto>> GetAllListAsync();
    }

    public interface ITeamInfoAppService
    {
        Task<ListResultDto<TeamInfoDto>> GetAllListAsync();
    }

    public class StaffInfoAppService : IStaffInfoAppService, ITransientDependency
    {
        public Task<ListResultDto<StaffInfoDto>> GetAllListAsync() => Task.FromResult(new ListResultDto<StaffInfoDto>(StaffManagementData.Read().Staffs));
    }

    public class PostInfoAppService : IPostInfoAppService, ITransientDependency
    {
        public Task<ListResultDto<PostInfoDto>> GetAllListAsync() => Task.FromResult(new ListResultDto<PostInfoDto>(StaffManagementData.Read().Posts));
    }

    public class TeamInfoAppService : ITeamInfoAppService, ITransientDependency
    {
        public Task<ListResultDto<TeamInfoDto>> GetAllListAsync() => Task.FromResult(new ListResultDto<TeamInfoDto>(StaffManagementData.Read().Teams));
    }
}

namespace Zalvotia.Ics.StaffManagement.BaseInfo
{
    public interface IDepartmentInfoAppService
    {
        Task<ListResultDto<DepartmentInfoDto>> GetAllListAsync();
        Task<ListResultDto<DepartmentInfoDto>> GetAllListByCategoryIdAsync(Guid departmentCategoryId);
    }

    public interface IDepartmentCategoryAppService
    {
        /// <summary>Guid.Empty when no category has that number.</summary>
        Task<Guid> QueryIdByNoAsync(string no);
    }

    public class DepartmentInfoAppService : IDepartmentInfoAppService, ITransientDependency
    {
        public Task<ListResultDto<DepartmentInfoDto>> GetAllListAsync() =>
            Task.FromResult(new ListResultDto<DepartmentInfoDto>(StaffManagementData.Read().Departments));

        public Task<ListResultDto<DepartmentInfoDto>> GetAllListByCategoryIdAsync(Guid departmentCategoryId) =>
            Task.FromResult(new ListResultDto<DepartmentInfoDto>(
                StaffManagementData.Read().Departments.Where(x => x.DepartmentCategoryId == departmentCategoryId).ToList()));
    }

    public class DepartmentCategoryAppService : IDepartmentCategoryAppService, ITransientDependency
    {
        public Task<Guid> QueryIdByNoAsync(string no) =>
            Task.FromResult(StaffManagementData.Read().DepartmentCategories.FirstOrDefault(x => x.No == no)?.Id ?? Guid.Empty);
    }
}
