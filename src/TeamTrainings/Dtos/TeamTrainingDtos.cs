/*
 * Data shapes for team trainings: one returned when reading, one taken when creating, an update
 * that reuses the create fields, and list filters that add paging and sorting. Participants and
 * video files travel as lists here, while the entity keeps them in its own stored fields.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.TeamTrainings.Dtos;

public class TeamTrainingDto : EntityDto<Guid>
{
    public Guid TeamId { get; set; }
    public DateTime Time { get; set; }
    public List<JoinUserModel> JoinUsers { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
}

public class CreateTeamTrainingDto
{
    public Guid TeamId { get; set; }
    public DateTime Time { get; set; }
    public List<JoinUserModel> JoinUsers { get; set; }
    public List<FileInfoModel> VideoFiles { get; set; }
}

/// <summary>
/// Declares nothing of its own, so an update carries exactly the fields a create does.
/// </summary>
public class UpdateTeamTrainingDto : CreateTeamTrainingDto
{
}

public class TeamTrainingGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? TeamId { get; set; }

    /// <summary>
    /// From Times[0] (included) to Times[1] (excluded).
    /// </summary>
    public List<DateTime?> Times { get; set; }

    /// <summary>
    /// The id of a participant, for the list by participant.
    /// </summary>
    public string JoinUserIds { get; set; }
}
