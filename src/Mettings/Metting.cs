/*
 * A metting record with its category, name, time, address, department and hosts as columns;
 * participants and files live in the inherited JSON. Also declares its repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.Mettings;

public class Metting : SafetyActivityEntity
{
    public Guid MettingCategoryId { get; set; }
    public string? Name { get; set; }
    public DateTime Time { get; set; }
    public string? Address { get; set; }
    public string? Department { get; set; }
    public string? Hosts { get; set; }
}

public interface IMettingRepository : IRepository<Metting, Guid>
{
}
