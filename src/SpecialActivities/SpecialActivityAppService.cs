/*
 * Provides create, read, update, delete and paged listing of special activities on top of the
 * framework's CRUD service, with each operation gated by one of the permission names below. Paged
 * lists narrow the base query by substring matches on number and name. File models from the create
 * and update DTOs are stored on the entity under the key "Flies", and read back from that key when
 * one entity is mapped to its output DTO. A separate method returns every activity unpaged.
 */
using System.Threading.Tasks;
using System.Linq.Dynamic.Core;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SafetyActivities.SpecialActivities.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvotia.Ics.SafetyActivities.SpecialActivities;

public class SpecialActivityAppService : CrudAppService<
    SpecialActivity,
    SpecialActivityDto,
    Guid,
    SpecialActivityGetListInput,
    CreateSpecialActivityDto,
    UpdateSpecialActivityDto>,
    ISpecialActivityAppService
{
    private readonly ISpecialActivityRepository _repository;
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Get and list share one permission, while create, update and delete each need their own.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "SafetyActivities.SpecialActivity";
    protected override string GetListPolicyName { get; set; } = "SafetyActivities.SpecialActivity";
    protected override string CreatePolicyName { get; set; } = "SafetyActivities.SpecialActivity.Create";
    protected override string UpdatePolicyName { get; set; } = "SafetyActivities.SpecialActivity.Update";
    protected override string DeletePolicyName { get; set; } = "SafetyActivities.SpecialActivity.Delete";
    public SpecialActivityAppService(ISpecialActivityRepository repository, IServiceProvider serviceProvider)
        : base(repository)
    {
        _repository = repository;
        _serviceProvider = serviceProvider;
    }
    protected override async Task<IQueryable<SpecialActivity>> CreateFilteredQueryAsync(SpecialActivityGetListInput input)
    {
        // Each filter applies only when its input is not blank, and both combine with AND, so No
        // "A1" with Name "fire" keeps rows whose No contains "A1" and whose Name contains "fire".
        var query = (await base.CreateFilteredQueryAsync(input))
                    .WhereIf(!input.No.IsNullOrWhiteSpace(), x => x.No.Contains(input.No))
                    .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name));
        return query;
    }

    /// <summary>
    /// Checks the list permission but skips filtering and paging, and maps through ObjectMapper
    /// directly, so the "Flies" file models are not filled in here.
    /// </summary>
    public async Task<ListResultDto<SpecialActivityDto>> GetAllListAsync()
    {
        await CheckGetListPolicyAsync();

        var list = await _repository.GetListAsync();

        return new ListResultDto<SpecialActivityDto>(
            ObjectMapper.Map<List<SpecialActivity>, List<SpecialActivityDto>>(list)
        );
    }

    protected override async Task<SpecialActivity> MapToEntityAsync(CreateSpecialActivityDto createInput)
    {
        var entity = await base.MapToEntityAsync(createInput);
        // The file models are attached after the base mapping has built the entity.
        entity.SetFlieModels("Flies", createInput.FileModels);
        return entity;
    }
    protected override async Task MapToEntityAsync(UpdateSpecialActivityDto updateInput, SpecialActivity entity)
    {
        // The file models are written to the existing entity before the base mapping copies the
        // remaining update fields.
        entity.SetFlieModels("Flies", updateInput.FileModels);
        await base.MapToEntityAsync(updateInput, entity);
    }
    /// <inheritdoc />
    protected override async Task<SpecialActivityDto> MapToGetOutputDtoAsync(SpecialActivity entity)
    {
        var dto = await base.MapToGetOutputDtoAsync(entity);
        // The file models are rebuilt from what was stored under "Flies", using the injected
        // service provider.
        dto.FileModels = entity.GetFileModels("Flies", _serviceProvider);
        return dto;
    }
}
