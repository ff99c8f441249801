// Stand-in for Volo.Abp.Ddd.Domain and Volo.Abp.EntityFrameworkCore, which NuGet does not serve here:
// the entity base, the repository and the asynchronous query executer, backed by EF Core.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Linq;

namespace Volo.Abp.Domain.Entities
{
    /// <summary>
    /// Id has no setter, so the object mapper never writes it; EF Core gives a new entity its Id when
    /// the entity is inserted.
    /// </summary>
    public abstract class Entity<TKey>
    {
        public TKey Id { get; } = default!;
    }

    public class EntityNotFoundException(Type entityType, object? id)
        : AbpException($"There is no {entityType.Name} with id {id}.");
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        Task<IQueryable<TEntity>> GetQueryableAsync();
        Task<List<TEntity>> GetListAsync();

        /// <summary>Throws <see cref="EntityNotFoundException"/> for an unknown id.</summary>
        Task<TEntity> GetAsync(TKey id);

        Task<TEntity> InsertAsync(TEntity entity);
        Task<TEntity> UpdateAsync(TEntity entity);

        /// <summary>Throws <see cref="EntityNotFoundException"/> for an unknown id.</summary>
        Task DeleteAsync(TKey id);
    }
}

namespace Volo.Abp.Linq
{
    public interface IAsyncQueryableExecuter
    {
        Task<List<T>> ToListAsync<T>(IQueryable<T> queryable);
        Task<int> CountAsync<T>(IQueryable<T> queryable);
    }
}

namespace Volo.Abp.EntityFrameworkCore
{
    /// <summary>
    /// Each change is saved at once.
    /// </summary>
    public abstract class EfCoreRepository<TDbContext, TEntity, TKey>(TDbContext dbContext)
        : IRepository<TEntity, TKey>, ITransientDependency
        where TDbContext : DbContext
        where TEntity : Entity<TKey>
    {
        protected DbSet<TEntity> DbSet => dbContext.Set<TEntity>();

        public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(DbSet);

        public Task<List<TEntity>> GetListAsync() => DbSet.ToListAsync();

        public async Task<TEntity> GetAsync(TKey id)
        {
            return await DbSet.FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);
        }

        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            DbSet.Add(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task<TEntity> UpdateAsync(TEntity entity)
        {
            DbSet.Update(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task DeleteAsync(TKey id)
        {
            DbSet.Remove(await GetAsync(id));
            await dbContext.SaveChangesAsync();
        }
    }

    public class EfCoreAsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
    {
        public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable) => EntityFrameworkQueryableExtensions.ToListAsync(queryable);

        public Task<int> CountAsync<T>(IQueryable<T> queryable) => EntityFrameworkQueryableExtensions.CountAsync(queryable);
    }
}
