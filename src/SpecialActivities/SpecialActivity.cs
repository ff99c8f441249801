/*
 * A special activity with a No and a Name as columns; its files go in the inherited JSON. Also
 * declares its repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.SpecialActivities;

public class SpecialActivity : SafetyActivityEntity
{
    public string? No { get; set; }
    public string? Name { get; set; }
}

public interface ISpecialActivityRepository : IRepository<SpecialActivity, Guid>
{
}
