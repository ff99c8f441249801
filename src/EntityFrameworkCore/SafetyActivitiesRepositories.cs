/*
 * Binds each repository interface to ABP's EF Core repository over SafetyActivitiesDbContext, one
 * class per entity. Primary constructors hand the context to the base class. None of the classes
 * adds a member, so every query and write comes from the generic repository. The category
 * repositories come first and the five activity repositories follow.
 */
using System;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.SafetyActivities.BaseInfo;
using Zalvotia.Ics.SafetyActivities.EduTrainings;
using Zalvotia.Ics.SafetyActivities.Mettings;
using Zalvotia.Ics.SafetyActivities.SpecialActivities;
using Zalvotia.Ics.SafetyActivities.TchDiscs;
using Zalvotia.Ics.SafetyActivities.TeamTrainings;

namespace Zalvotia.Ics.SafetyActivities.EntityFrameworkCore;

/// <summary>
/// Category repositories work only with the public Name and No columns of their entities.
/// </summary>
public class EfCoreMettingCategoryRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, MettingCategory, Guid>(dbContext), IMettingCategoryRepository;

public class EfCoreTrainingCategoryRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, TrainingCategory, Guid>(dbContext), ITrainingCategoryRepository;

public class EfCoreDiscsCategoryRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, DiscsCategory, Guid>(dbContext), IDiscsCategoryRepository;

/// <summary>
/// Activity repositories load JoinUserIds and ExtraProperties as plain columns; reading
/// participants or file lists back needs MettingExtensions on the loaded entity.
/// </summary>
public class EfCoreMettingRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, Metting, Guid>(dbContext), IMettingRepository;

public class EfCoreEduTrainingRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, EduTraining, Guid>(dbContext), IEduTrainingRepository;

/// <summary>
/// TchDisc differs from the training and metting activities only in its columns, so its repository
/// is built the same way.
/// </summary>
public class EfCoreTchDiscRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, TchDisc, Guid>(dbContext), ITchDiscRepository;

public class EfCoreTeamTrainingRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, TeamTraining, Guid>(dbContext), ITeamTrainingRepository;

/// <summary>
/// SpecialActivity has no participant field in its DTOs, yet its repository still loads the shared
/// JSON column in which a file list can be kept.
/// </summary>
public class EfCoreSpecialActivityRepository(SafetyActivitiesDbContext dbContext)
    : EfCoreRepository<SafetyActivitiesDbContext, SpecialActivity, Guid>(dbContext), ISpecialActivityRepository;
