// Stand-in for Volo.Abp.Ddd.Application(.Contracts), which NuGet does not serve here:
// the DTOs, the application service bases and their module, written from what this project calls.
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Linq;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Users;
using System.Linq.Dynamic.Core;

namespace Volo.Abp.Application
{
    /// <summary>
    /// Unlike ABP, which resolves these services once through a lazy service provider, each access
    /// to ObjectMapper, AsyncExecuter or CurrentUser below calls GetRequiredService again on the
    /// stored provider.
    /// </summary>
    public class AbpDddApplicationModule : AbpModule
    {
        /// <summary>
        /// No property injection is served (no Autofac), so each application service is made by a
        /// factory that hands it the service provider it resolves its services from.
        /// </summary>
        public override void PostConfigureServices(ServiceConfigurationContext context)
        {
            var services = context.Services;
            for (var i = 0; i < services.Count; i++)
            {
                var type = services[i].IsKeyedService ? null : services[i].ImplementationType;
                if (type == null || !typeof(ApplicationService).IsAssignableFrom(type))
                {
                    continue;
                }

                services[i] = ServiceDescriptor.Describe(services[i].ServiceType, provider =>
                {
                    var service = (ApplicationService)ActivatorUtilities.CreateInstance(provider, type);
                    service.ServiceProvider = provider;
                    return service;
                }, services[i].Lifetime);
            }
        }
    }
}

namespace Volo.Abp.Application.Dtos
{
    public class EntityDto<TKey>
    {
        public TKey Id { get; set; } = default!;
    }

    public class ListResultDto<T>
    {
        public ListResultDto()
        {
        }

        public ListResultDto(IReadOnlyList<T> items)
        {
            Items = items;
        }

        public IReadOnlyList<T> Items { get; set; } = new List<T>();
    }

    public class PagedResultDto<T> : ListResultDto<T>
    {
        public PagedResultDto()
        {
        }

        public PagedResultDto(long totalCount, IReadOnlyList<T> items) : base(items)
        {
            TotalCount = totalCount;
        }

        public long TotalCount { get; set; }
    }

    public class PagedAndSortedResultRequestDto
    {
        public int SkipCount { get; set; }
        /// <summary>
        /// ABP validates SkipCount as not negative and MaxResultCount as at least 1 and no more
        /// than its set maximum; this stub checks neither.
        /// </summary>
        public int MaxResultCount { get; set; } = 10;
        public string? Sorting { get; set; }
    }
}

namespace System.Linq
{
    public static class PagedResultRequestQueryableExtensions
    {
        public static IQueryable<T> PageBy<T>(this IQueryable<T> query, PagedAndSortedResultRequestDto request)
        {
            return query.PageBy(request.SkipCount, request.MaxResultCount);
        }
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService : IRemoteService
    {
    }

    public interface ICrudAppService<TEntityDto, in TKey, in TGetListInput, in TCreateInput, in TUpdateInput> : IApplicationService
    {
        Task<TEntityDto> GetAsync(TKey id);
        Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input);
        Task<TEntityDto> CreateAsync(TCreateInput input);
        Task<TEntityDto> UpdateAsync(TKey id, TUpdateInput input);
        Task DeleteAsync(TKey id);
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        internal IServiceProvider ServiceProvider { get; set; } = default!;
        protected Type? LocalizationResource { get; set; }
        /// <summary>
        /// The stub never reads this, so ObjectMapper always resolves the single IObjectMapper,
        /// whereas ABP resolves the mapper registered for the given context type.
        /// </summary>
        protected Type? ObjectMapperContext { get; set; }
        protected IObjectMapper ObjectMapper => ServiceProvider.GetRequiredService<IObjectMapper>();
        protected IAsyncQueryableExecuter AsyncExecuter => ServiceProvider.GetRequiredService<IAsyncQueryableExecuter>();
        protected ICurrentUser CurrentUser => ServiceProvider.GetRequiredService<ICurrentUser>();

        /// <summary>
        /// No policy name: no check. Otherwise the current user must hold the permission of that name.
        /// </summary>
        protected Task CheckPolicyAsync(string? policyName)
        {
            // Only null skips the check here; ABP also skips an empty name, and it checks the name
            // through its authorization service as any policy, not only as a permission claim.
            if (policyName != null && !CurrentUser.IsGranted(policyName))
            {
                throw new AbpAuthorizationException("The permission " + policyName + " is not granted.");
            }

            return Task.CompletedTask;
        }
    }

    public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        : ApplicationService, ICrudAppService<TEntityDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        where TEntity : Entity<TKey>
    {
        protected CrudAppService(IRepository<TEntity, TKey> repository)
        {
            Repository = repository;
        }

        protected IRepository<TEntity, TKey> Repository { get; }
        protected virtual string? GetPolicyName { get; set; }
        protected virtual string? GetListPolicyName { get; set; }
        protected virtual string? CreatePolicyName { get; set; }
        protected virtual string? UpdatePolicyName { get; set; }
        protected virtual string? DeletePolicyName { get; set; }

        public virtual async Task<TEntityDto> GetAsync(TKey id)
        {
            await CheckPolicyAsync(GetPolicyName);
            return await MapToGetOutputDtoAsync(await Repository.GetAsync(id));
        }

        /// <summary>
        /// Counts the filtered records, then sorts them by input.Sorting (by Id when none is given) and
        /// takes one page.
        /// </summary>
        public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
        {
            await CheckGetListPolicyAsync();
            var query = await CreateFilteredQueryAsync(input);
            var totalCount = await AsyncExecuter.CountAsync(query);
            if (input is PagedAndSortedResultRequestDto request)
            {
                // ABP sorts and pages through overridable ApplySorting and ApplyPaging steps,
                // which this stub lacks, and it picks them by the sorted and paged request
                // interfaces rather than by this one DTO type.
                query = query.OrderBy(string.IsNullOrWhiteSpace(request.Sorting) ? "Id" : request.Sorting).PageBy(request);
            }

            var dtos = new List<TEntityDto>();
            foreach (var entity in await AsyncExecuter.ToListAsync(query))
            {
                dtos.Add(await MapToGetListOutputDtoAsync(entity));
            }

            return new PagedResultDto<TEntityDto>(totalCount, dtos);
        }

        public virtual async Task<TEntityDto> CreateAsync(TCreateInput input)
        {
            await CheckPolicyAsync(CreatePolicyName);
            var entity = await MapToEntityAsync(input);
            await Repository.InsertAsync(entity);
            return await MapToGetOutputDtoAsync(entity);
        }

        public virtual async Task<TEntityDto> UpdateAsync(TKey id, TUpdateInput input)
        {
            await CheckPolicyAsync(UpdatePolicyName);
            var entity = await Repository.GetAsync(id);
            await MapToEntityAsync(input, entity);
            await Repository.UpdateAsync(entity);
            return await MapToGetOutputDtoAsync(entity);
        }

        public virtual async Task DeleteAsync(TKey id)
        {
            await CheckPolicyAsync(DeletePolicyName);
            await Repository.DeleteAsync(id);
        }

        protected virtual Task CheckGetListPolicyAsync()
        {
            return CheckPolicyAsync(GetListPolicyName);
        }

        protected virtual Task<IQueryable<TEntity>> CreateFilteredQueryAsync(TGetListInput input)
        {
            return Repository.GetQueryableAsync();
        }

        protected virtual Task<TEntityDto> MapToGetOutputDtoAsync(TEntity entity)
        {
            return Task.FromResult(ObjectMapper.Map<TEntity, TEntityDto>(entity));
        }

        /// <summary>
        /// A list item has the same DTO type as a get, so it is mapped the same way.
        /// </summary>
        protected virtual Task<TEntityDto> MapToGetListOutputDtoAsync(TEntity entity)
        {
            return MapToGetOutputDtoAsync(entity);
        }

        protected virtual Task<TEntity> MapToEntityAsync(TCreateInput createInput)
        {
            return Task.FromResult(ObjectMapper.Map<TCreateInput, TEntity>(createInput));
        }

        protected virtual Task MapToEntityAsync(TUpdateInput updateInput, TEntity entity)
        {
            ObjectMapper.Map(updateInput, entity);
            return Task.CompletedTask;
        }
    }
}
