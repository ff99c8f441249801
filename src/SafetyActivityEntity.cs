using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.SafetyActivities;

/// <summary>
/// An activity with participants or attached files, which <see cref="MettingExtensions"/> keeps.
/// Both members are internal, so the object mapper leaves them alone.
/// </summary>
public abstract class SafetyActivityEntity : Entity<Guid>
{
    /// <summary>
    /// The participants' ids, comma separated, where a list by participant searches.
    /// </summary>
    internal string? JoinUserIds { get; set; }

    /// <summary>
    /// A JSON object holding the participants and each file list under its name.
    /// </summary>
    internal string ExtraProperties { get; set; } = "{}";
}
