/*
 * A training record whose category, name, time, address, department and hosts are columns;
 * participants and files can only live in the inherited ExtraProperties JSON. Also declares its
 * repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.EduTrainings;

public class EduTraining : SafetyActivityEntity
{
    public Guid TrainingCategoryId { get; set; }
    public string? Name { get; set; }
    public DateTime Time { get; set; }
    public string? Address { get; set; }
    public string? Department { get; set; }
    public string? Hosts { get; set; }
}

public interface IEduTrainingRepository : IRepository<EduTraining, Guid>
{
}
