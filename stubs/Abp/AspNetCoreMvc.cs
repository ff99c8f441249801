// Stand-in for the generated API controllers of Volo.Abp.AspNetCore.Mvc, which NuGet does not serve here:
// each application service of an assembly becomes a controller, with a route from the service and method
// names, and the errors of the stand-ins become HTTP status codes.
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.AspNetCore.Mvc
{
    public static class AbpConventionalControllerExtensions
    {
        /// <summary>
        /// Routes: api/app/{service name without AppService}[/{method name without its verb and Async}][/{id}],
        /// all in kebab case. Get... is GET, Create... POST, Update... PUT, Delete... DELETE, any other POST;
        /// GetAsync, GetListAsync, CreateAsync, UpdateAsync and DeleteAsync have no name segment.
        /// An id comes from the route, another plain input from the query, a DTO of a POST or PUT from the
        /// JSON body and of any other method from the query.
        /// </summary>
        public static IMvcBuilder AddConventionalControllers(this IMvcBuilder builder, Assembly assembly)
        {
            builder.ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(new AppServiceControllerFeatureProvider(assembly)));
            builder.Services.Configure<MvcOptions>(options =>
            {
                options.Conventions.Add(new AppServiceControllerConvention());
                options.Filters.Add(new AbpExceptionFilter());
            });
            return builder;
        }
    }

    internal class AppServiceControllerFeatureProvider(Assembly assembly) : IApplicationFeatureProvider<ControllerFeature>
    {
        public void PopulateFeature(IEnumerable<ApplicationPart> parts, ControllerFeature feature)
        {
            foreach (var type in assembly.GetExportedTypes())
            {
                if (typeof(IApplicationService).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract && !type.IsGenericType
                    && !feature.Controllers.Contains(type.GetTypeInfo()))
                {
                    feature.Controllers.Add(type.GetTypeInfo());
                }
            }
        }
    }

    internal class AppServiceControllerConvention : IApplicationModelConvention
    {
        private static readonly (string Prefix, string Verb)[] Verbs =
            [("Get", "GET"), ("Create", "POST"), ("Update", "PUT"), ("Delete", "DELETE")];

        public void Apply(ApplicationModel application)
        {
            foreach (var controller in application.Controllers.Where(x => typeof(IApplicationService).IsAssignableFrom(x.ControllerType)))
            {
                var serviceName = ToKebabCase(Regex.Replace(controller.ControllerType.Name, "AppService$", ""));
                foreach (var action in controller.Actions)
                {
                    var name = Regex.Replace(action.ActionMethod.Name, "Async$", "");
                    var (prefix, verb) = Verbs.FirstOrDefault(x => name.StartsWith(x.Prefix));
                    name = prefix == null ? name : name.Substring(prefix.Length);
                    verb ??= "POST";
                    var template = "api/app/" + serviceName + (name is "" or "List" ? "" : "/" + ToKebabCase(name));
                    foreach (var parameter in action.Parameters)
                    {
                        var plain = parameter.ParameterType.IsPrimitive || parameter.ParameterType.IsEnum
                                    || parameter.ParameterType == typeof(string) || parameter.ParameterType == typeof(Guid);
                        if (parameter.Name == "id")
                        {
                            template += "/{id}";
                        }

                        parameter.BindingInfo = new BindingInfo
                        {
                            BindingSource = parameter.Name == "id" ? BindingSource.Path
                                : !plain && verb is "POST" or "PUT" ? BindingSource.Body
                                : BindingSource.Query
                        };
                    }

                    // The action's one selector already carries its attributes, [Authorize] among them.
                    var selector = action.Selectors.Single();
                    selector.AttributeRouteModel = new AttributeRouteModel(new RouteAttribute(template));
                    selector.ActionConstraints.Add(new HttpMethodActionConstraint([verb]));
                    selector.EndpointMetadata.Add(new HttpMethodMetadata([verb]));
                }
            }
        }

        private static string ToKebabCase(string name) => Regex.Replace(name, "(?<!^)([A-Z])", "-$1").ToLowerInvariant();
    }

    /// <summary>
    /// Not found: 404. Not authorized: 401 when no user is signed in, else 403.
    /// </summary>
    public class AbpExceptionFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext context)
        {
            int? status = context.Exception switch
            {
                EntityNotFoundException => 404,
                AbpAuthorizationException => context.HttpContext.User.Identity?.IsAuthenticated == true ? 403 : 401,
                _ => null
            };
            if (status != null)
            {
                context.Result = new ObjectResult(new { error = new { message = context.Exception.Message } }) { StatusCode = status };
            }
        }
    }
}
