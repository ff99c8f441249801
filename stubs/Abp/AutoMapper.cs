// Stand-in for Volo.Abp.AutoMapper and Volo.Abp.ObjectMapping, which NuGet does not serve here:
// an object mapper over AutoMapper 14 that builds, and where asked validates, the maps at start.
using System.Reflection;
using AutoMapper;
using AutoMapper.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
        public override void OnApplicationInitialization(ApplicationInitializationContext context)
        {
            // Builds the maps now, so that a map that fails validation stops the start.
            context.ServiceProvider.GetService<IObjectMapper>();
        }
    }

    public class AbpAutoMapperOptions
    {
        internal List<(Assembly Assembly, bool Validate)> Maps { get; } = new();

        /// <summary>
        /// Adds the profiles of the module's assembly; with validate, every map of them must pass
        /// AutoMapper's configuration validation.
        /// </summary>
        public void AddMaps<TModule>(bool validate = false)
        {
            Maps.Add((typeof(TModule).Assembly, validate));
        }
    }

    public class AutoMapperObjectMapper : IObjectMapper
    {
        private readonly IMapper _mapper;

        public AutoMapperObjectMapper(IOptions<AbpAutoMapperOptions> options)
        {
            var maps = options.Value.Maps;
            var configuration = new MapperConfiguration(expression => expression.AddMaps(maps.Select(x => x.Assembly)));
            foreach (var profile in maps.Where(x => x.Validate).SelectMany(x => x.Assembly.GetTypes())
                         .Where(x => typeof(Profile).IsAssignableFrom(x) && !x.IsAbstract))
            {
                configuration.Internal().AssertConfigurationIsValid(profile.FullName!);
            }

            _mapper = configuration.CreateMapper();
        }

        public TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => _mapper.Map(source, destination);
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpAutoMapperServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            return services.AddSingleton<IObjectMapper, AutoMapperObjectMapper>();
        }
    }
}
