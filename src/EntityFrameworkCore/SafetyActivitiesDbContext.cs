/*
 * Maps the three category entities and the five activity entities, each keyed by its Guid Id. All
 * five activities share one configuration step. That step maps their internal JoinUserIds and
 * ExtraProperties explicitly, because EF Core's conventions pick up only public properties.
 */
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.SafetyActivities.BaseInfo;
using Zalvotia.Ics.SafetyActivities.EduTrainings;
using Zalvotia.Ics.SafetyActivities.Mettings;
using Zalvotia.Ics.SafetyActivities.SpecialActivities;
using Zalvotia.Ics.SafetyActivities.TchDiscs;
using Zalvotia.Ics.SafetyActivities.TeamTrainings;

namespace Zalvotia.Ics.SafetyActivities.EntityFrameworkCore;

/// <summary>
/// The module's tables; the host chooses the database provider.
/// </summary>
public class SafetyActivitiesDbContext : DbContext
{
    public SafetyActivitiesDbContext(DbContextOptions<SafetyActivitiesDbContext> options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The category entities have only public members, so a key is all they need.
        builder.Entity<MettingCategory>().HasKey(x => x.Id);
        builder.Entity<TrainingCategory>().HasKey(x => x.Id);
        builder.Entity<DiscsCategory>().HasKey(x => x.Id);
        ConfigureActivity<Metting>(builder);
        ConfigureActivity<EduTraining>(builder);
        ConfigureActivity<TchDisc>(builder);
        ConfigureActivity<TeamTraining>(builder);
        ConfigureActivity<SpecialActivity>(builder);
    }

    /// <summary>
    /// The constraint lets one method configure every activity, since all of them share the base
    /// class's internal members.
    /// </summary>
    private static void ConfigureActivity<TActivity>(ModelBuilder builder) where TActivity : SafetyActivityEntity
    {
        builder.Entity<TActivity>(b =>
        {
            b.HasKey(x => x.Id);
            // Without this explicit mapping the internal property would get no column, and the
            // participant id search text would not be saved.
            b.Property(x => x.JoinUserIds);
            // Participants and file lists are stored as JSON in this single column, so losing its
            // mapping would drop all of them.
            b.Property(x => x.ExtraProperties);
        });
    }
}
