/*
 * A team training with a team id and a time as columns; any participants or files go in the
 * inherited JSON. Also declares its repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SafetyActivities.TeamTrainings;

public class TeamTraining : SafetyActivityEntity
{
    public Guid TeamId { get; set; }
    public DateTime Time { get; set; }
}

public interface ITeamTrainingRepository : IRepository<TeamTraining, Guid>
{
}
