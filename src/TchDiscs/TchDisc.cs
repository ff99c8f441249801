/*
 * A TchDisc record with its category, name, time, address and Discer as columns; participants and
 * files sit in the inherited JSON. Also declares its repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.TchDiscs;

public class TchDisc : SafetyActivityEntity
{
    public Guid DiscsCategoryId { get; set; }
    public string? Name { get; set; }
    public DateTime Time { get; set; }
    public string? Address { get; set; }
    public string? Discer { get; set; }
}

public interface ITchDiscRepository : IRepository<TchDisc, Guid>
{
}
