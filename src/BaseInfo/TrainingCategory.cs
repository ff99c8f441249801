/*
 * Defines a training category entity with a nullable Name and No, and its repository keyed by
 * Guid.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.BaseInfo;

public class TrainingCategory : Entity<Guid>
{
    public string? Name { get; set; }
    public string? No { get; set; }
}

public interface ITrainingCategoryRepository : IRepository<TrainingCategory, Guid>
{
}
