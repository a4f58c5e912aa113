/*
 * Windows drive reporter: it inherits HardwareManager unchanged and only gives the base its own
 * typed logger category.
 */
using LauncherSupport.Library.Interfaces;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers.Hardwares;

public class WindowsHardwareManager : HardwareManager
{
    public WindowsHardwareManager(ILogger<WindowsHardwareManager> logger, IDirectoryManager directoryManager) : base(logger, directoryManager)
    {
    }
}
