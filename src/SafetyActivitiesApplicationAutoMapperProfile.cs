/*
 * Registers AutoMapper maps for the safety-activity modules: meeting, training and disclosure
 * categories, special activities, meetings, team trainings, education trainings and technical
 * disclosures. Each entity has a map to its DTO, and the create and update DTOs each map back onto
 * that entity. Maps to DTOs leave participant and file collections unset. Maps from input DTOs
 * exclude those same collections from source-side validation. AutoMapper reads these maps only
 * when a configuration is built from this profile, so a new pair is usable only after it is added
 * to the constructor.
 */
using AutoMapper;
using Zalvotia.Ics.SafetyActivities.BaseInfo;
using Zalvotia.Ics.SafetyActivities.BaseInfo.Dtos;
using Zalvotia.Ics.SafetyActivities.EduTrainings;
using Zalvotia.Ics.SafetyActivities.EduTrainings.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;
using Zalvotia.Ics.SafetyActivities.Mettings;
using Zalvotia.Ics.SafetyActivities.Mettings.Dtos;
using Zalvotia.Ics.SafetyActivities.SpecialActivities;
using Zalvotia.Ics.SafetyActivities.SpecialActivities.Dtos;
using Zalvotia.Ics.SafetyActivities.TchDiscs;
using Zalvotia.Ics.SafetyActivities.TchDiscs.Dtos;
using Zalvotia.Ics.SafetyActivities.TeamTrainings;
using Zalvotia.Ics.SafetyActivities.TeamTrainings.Dtos;

namespace Zalvotia.Ics.SafetyActivities;

/// <summary>
/// AutoMapper finds a profile through its constructor, so every map must be declared there, not in
/// other methods.
/// </summary>
public class SafetyActivitiesApplicationAutoMapperProfile : Profile
{
    public SafetyActivitiesApplicationAutoMapperProfile()
    {
        // The category maps have no overrides, so they copy members only by matching name and
        // shape.
        CreateMap<MettingCategory, MettingCategoryDto>();
        // MemberList.Destination is also AutoMapper's default. Configuration validation reports
        // any entity member with no same-named source member and no explicit setting.
        CreateMap<CreateMettingCategoryDto, MettingCategory>(MemberList.Destination);
        CreateMap<UpdateMettingCategoryDto, MettingCategory>(MemberList.Destination);
        
        // Ignoring FileModels leaves the DTO's file list at whatever value the new DTO starts
        // with, even when the entity has a matching member.
        CreateMap<SpecialActivity, SpecialActivityDto>()
            .ForMember(x => x.FileModels, options => { options.Ignore(); });
        // DoNotValidate only keeps FileModels out of source-member validation; it does not stop
        // AutoMapper copying it if SpecialActivity has a same-named member.
        CreateMap<CreateSpecialActivityDto, SpecialActivity>(MemberList.Destination)
            .ForSourceMember(x => x.FileModels, options => { options.DoNotValidate(); });
        CreateMap<UpdateSpecialActivityDto, SpecialActivity>(MemberList.Destination)
            .ForSourceMember(x => x.FileModels, options => { options.DoNotValidate(); });
        
        
        // Four members are ignored here. A Metting mapped this way returns a MettingDto whose
        // JoinUsers, RecordFiles, VideoFiles and CheckInFiles keep their initial values, so any
        // caller that needs them must fill them after mapping.
        CreateMap<Metting, MettingDto>()
            .ForMember(x => x.JoinUsers, options => { options.Ignore(); })
            .ForMember(x => x.RecordFiles, options => { options.Ignore(); })
            .ForMember(x => x.VideoFiles, options => { options.Ignore(); })
            .ForMember(x => x.CheckInFiles, options => { options.Ignore(); });
        // The same four collection members are excluded from source-side validation, which stays
        // consistent if the map is switched to MemberList.Source.
        CreateMap<CreateMettingDto, Metting>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.RecordFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.CheckInFiles, options => { options.DoNotValidate(); });
        // Update mirrors create. Mapping onto an existing Metting overwrites every matched member,
        // so a field missing from the update DTO fails validation rather than being silently kept.
        CreateMap<UpdateMettingDto, Metting>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.RecordFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.CheckInFiles, options => { options.DoNotValidate(); });
        
        
        // Team trainings have no record or check-in files, so only participants and videos are
        // ignored.
        CreateMap<TeamTraining, TeamTrainingDto>()
            .ForMember(x => x.JoinUsers, options => { options.Ignore(); })
            .ForMember(x => x.VideoFiles, options => { options.Ignore(); });
        // Only the two collections that this module has are excluded from validation on input.
        CreateMap<CreateTeamTrainingDto, TeamTraining>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); });
        CreateMap<UpdateTeamTrainingDto, TeamTraining>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); });
        
        
        // Training categories use the same plain three-map pattern as meeting categories.
        CreateMap<TrainingCategory, TrainingCategoryDto>();
        CreateMap<CreateTrainingCategoryDto, TrainingCategory>(MemberList.Destination);
        CreateMap<UpdateTrainingCategoryDto, TrainingCategory>(MemberList.Destination);
        
        
        // Disclosure categories repeat the plain category pattern.
        CreateMap<DiscsCategory, DiscsCategoryDto>();
        CreateMap<CreateDiscsCategoryDto, DiscsCategory>(MemberList.Destination);
        CreateMap<UpdateDiscsCategoryDto, DiscsCategory>(MemberList.Destination);
        
        
        // Education trainings ignore the same four collections as meetings.
        CreateMap<EduTraining, EduTrainingDto>()
            .ForMember(x => x.JoinUsers, options => { options.Ignore(); })
            .ForMember(x => x.RecordFiles, options => { options.Ignore(); })
            .ForMember(x => x.VideoFiles, options => { options.Ignore(); })
            .ForMember(x => x.CheckInFiles, options => { options.Ignore(); });
        // The input maps exclude the four collections from source validation, as the meeting maps
        // do.
        CreateMap<CreateEduTrainingDto, EduTraining>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.RecordFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.CheckInFiles, options => { options.DoNotValidate(); });
        CreateMap<UpdateEduTrainingDto, EduTraining>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.RecordFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.CheckInFiles, options => { options.DoNotValidate(); });
        
        
        
        // Technical disclosures follow the meeting pattern: the DTO carries no participants or
        // files after mapping.
        CreateMap<TchDisc, TchDiscDto>()
            .ForMember(x => x.JoinUsers, options => { options.Ignore(); })
            .ForMember(x => x.RecordFiles, options => { options.Ignore(); })
            .ForMember(x => x.VideoFiles, options => { options.Ignore(); })
            .ForMember(x => x.CheckInFiles, options => { options.Ignore(); });
        // These maps exclude from source validation the same four collections the DTO map ignores.
        CreateMap<CreateTchDiscDto, TchDisc>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.RecordFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.CheckInFiles, options => { options.DoNotValidate(); });
        // Keep this list in step with the create map, since both feed the same entity.
        CreateMap<UpdateTchDiscDto, TchDisc>(MemberList.Destination)
            .ForSourceMember(x => x.JoinUsers, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.RecordFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.VideoFiles, options => { options.DoNotValidate(); })
            .ForSourceMember(x => x.CheckInFiles, options => { options.DoNotValidate(); });
        
    
    }
}
