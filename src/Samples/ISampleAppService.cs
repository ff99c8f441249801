/*
 * Contract for two reads of a single integer value, GetAsync and GetAuthorizedAsync, both
 * returning the same DTO type.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.SafetyActivities.Samples;

public interface ISampleAppService : IApplicationService
{
    Task<SampleDto> GetAsync();
    Task<SampleDto> GetAuthorizedAsync();
}

public class SampleDto
{
    public int Value { get; set; }
}
