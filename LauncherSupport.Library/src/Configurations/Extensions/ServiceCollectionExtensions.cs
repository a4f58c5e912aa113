/*
 * Registers the library's services for dependency injection: error-only console logging, the real
 * file system, the directory and game-file managers, and the permission and hardware managers,
 * which factories choose per operating system. MainOperations is a singleton, so the transient
 * managers it receives in its constructor live as long as it does, and its one GameFileManager
 * keeps its paths between calls.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Managers;
using LauncherSupport.Library.Managers.Hardwares;
using LauncherSupport.Library.Managers.Permissions;
using LauncherSupport.Library.Models;
using Microsoft.Extensions.DependencyInjection;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Configurations.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddLauncherSupport(this IServiceCollection services) {
        services.AddLogging(logging =>
        {
            logging.ClearProviders();
            // Entries at Error and above go to standard error; with the minimum level set below,
            // the managers' Information logs are dropped.
            logging.AddConsole(options => options.LogToStandardErrorThreshold = LogLevel.Error);
            logging.SetMinimumLevel(LogLevel.Error);
        });
        
        services.AddSingleton<IFileSystem, FileSystem>();
        
        services.AddTransient<IDirectoryManager, DirectoryManager>();
        services.AddSingleton<MainOperations>();
        
        services.AddTransient<GameFileManager>();
        
        services.AddTransient<WindowsPermissionManager>();
        services.AddTransient<LinuxPermissionManager>();
        services.AddTransient<PermissionManagerFactory>();
        services.AddTransient<IPermissionManager>(provider => 
            provider.GetRequiredService<PermissionManagerFactory>().GetPermissionManager());
        
        services.AddTransient<IHardwareManager, HardwareManager>();
        services.AddTransient<WindowsHardwareManager>();
        services.AddTransient<LinuxHardwareManager>();
        services.AddTransient<HardwareManagerFactory>();
        // This factory registration comes after HardwareManager, so it is what a single
        // IHardwareManager resolve returns.
        services.AddTransient<IHardwareManager>(provider => 
            provider.GetRequiredService<HardwareManagerFactory>().GetHardwareManager());

        return services;
    }
}
