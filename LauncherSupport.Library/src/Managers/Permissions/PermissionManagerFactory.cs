/*
 * Resolves the permission manager for the running OS: Windows first, then Linux, otherwise
 * PlatformNotSupportedException. MainOperations calls it on each request and reports that
 * exception as an Error result carrying its message.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Utils;
using Microsoft.Extensions.DependencyInjection;

namespace LauncherSupport.Library.Managers.Permissions;

public class PermissionManagerFactory
{
    private readonly IServiceProvider _serviceProvider;

    public PermissionManagerFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IPermissionManager GetPermissionManager()
    {
        if (OSIdentifier.IsWindows)
        {
            return _serviceProvider.GetRequiredService<WindowsPermissionManager>();
        }
        
        if (OSIdentifier.IsLinux)
        {
            return _serviceProvider.GetRequiredService<LinuxPermissionManager>();
        }

        throw new PlatformNotSupportedException("Unsupported OS platform.");
    }
}
