// Stand-in for Volo.Abp.BlobStoring with its file system provider, which NuGet does not serve here:
// a container saves each blob as a file in the folder that the setting BlobStoring:<container type name> gives.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.BlobStoring
{
    public interface IBlobContainer<TContainer> where TContainer : class
    {
        /// <summary>Saves the bytes under the name, replacing a blob of that name.</summary>
        Task SaveAsync(string name, byte[] bytes);
    }

    public class FileSystemBlobContainer<TContainer>(IConfiguration configuration) : IBlobContainer<TContainer>
        where TContainer : class
    {
        public async Task SaveAsync(string name, byte[] bytes)
        {
            var key = "BlobStoring:" + typeof(TContainer).Name;
            var folder = Directory.CreateDirectory(configuration[key] ?? throw new AbpException("The setting " + key + " is missing."));
            await File.WriteAllBytesAsync(Path.Combine(folder.FullName, name), bytes);
        }
    }

    public class AbpBlobStoringModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IBlobContainer<>), typeof(FileSystemBlobContainer<>));
        }
    }
}
