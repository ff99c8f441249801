/*
 * Defines a category entity with a nullable Name and No, and its repository keyed by Guid.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo;

public class DiscsCategory : Entity<Guid>
{
    public string? Name { get; set; }
    public string? No { get; set; }
}

public interface IDiscsCategoryRepository : IRepository<DiscsCategory, Guid>
{
}
