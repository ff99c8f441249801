using System;

namespace Zalvotia.Ics.SafetyActivities;

/// <summary>
/// A participant of a meeting, training, disclosure or team training.
/// </summary>
public class JoinUserModel
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
