/*
 * Picks the hardware manager for the running OS from the service provider. Windows is checked
 * before Linux, and any other platform throws PlatformNotSupportedException, which MainOperations
 * turns into an Error result.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Utils;
using Microsoft.Extensions.DependencyInjection;

namespace LauncherSupport.Library.Managers.Hardwares;

public class HardwareManagerFactory
{
    private readonly IServiceProvider _serviceProvider;

    public HardwareManagerFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public HardwareManager GetHardwareManager()
    {
        if (OSIdentifier.IsWindows)
        {
            return _serviceProvider.GetRequiredService<WindowsHardwareManager>();
        }
        
        if (OSIdentifier.IsLinux)
        {
            return _serviceProvider.GetRequiredService<LinuxHardwareManager>();
        }

        throw new PlatformNotSupportedException("Unsupported OS platform.");
    }
}
