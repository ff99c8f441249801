/*
 * Starts the web host. AddApplicationAsync registers every module under
 * SafetyActivitiesHostModule. Once the app is built, the modules are initialized against its
 * service provider. The folder of the temporary blob container is then served as static files, and
 * authentication, authorization and controller routing are added in that order before the host
 * runs. The host module chooses SQLite for the module's DbContext and makes the handler's scheme
 * the default.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.FileProviders;
using Stubs.SignIn;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Modularity;
using Zalvotia.Ics.SafetyActivities;
using Zalvotia.Ics.SafetyActivities.EntityFrameworkCore;
using Zalvotia.Ics.SafetyActivities.FileManage;

var builder = WebApplication.CreateBuilder(args);
await builder.Services.AddApplicationAsync<SafetyActivitiesHostModule>();
var app = builder.Build();
// Initialization needs the built provider, so it must follow Build; this runs
// OnApplicationInitialization, which creates the database.
await app.Services.GetRequiredService<IAbpApplicationWithExternalServiceProvider>().InitializeAsync(app.Services);

// The exported workbooks are downloaded from the temporary file container's folder.
var tempFolder = Directory.CreateDirectory(app.Configuration["BlobStoring:" + nameof(TempFileSystemBlobContainer)]!);
// The exporter's FileUrl is RequestPath plus the escaped file name, so this mapping is what makes
// that address return the saved workbook.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(tempFolder.FullName),
    RequestPath = TempFileSystemBlobContainer.RequestPath
});
// Authentication has to run before authorization so that the user is already set when the
// [Authorize] metadata is checked.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();

[DependsOn(typeof(SafetyActivitiesApplicationModule), typeof(SafetyActivitiesEntityFrameworkCoreModule))]
public class SafetyActivitiesHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        services.AddDbContext<SafetyActivitiesDbContext>(options => options.UseSqlite(context.Configuration.GetConnectionString("Default")));
        services.AddHttpContextAccessor();
        // Registering it as the default scheme means every request is authenticated by this
        // handler without naming a scheme.
        services.AddAuthentication(HeaderUserAuthenticationHandler.SchemeName)
            .AddScheme<AuthenticationSchemeOptions, HeaderUserAuthenticationHandler>(HeaderUserAuthenticationHandler.SchemeName, null);
        services.AddAuthorization();
        // The application module's service classes become controllers, and
        // AddControllersAsServices resolves them from the container so their constructor
        // dependencies are injected.
        services.AddControllers()
            .AddConventionalControllers(typeof(SafetyActivitiesApplicationModule).Assembly)
            .AddControllersAsServices();
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        // EnsureCreated builds the schema from the model only when the database does not exist
        // yet; it never changes an existing one.
        scope.ServiceProvider.GetRequiredService<SafetyActivitiesDbContext>().Database.EnsureCreated();
    }
}
