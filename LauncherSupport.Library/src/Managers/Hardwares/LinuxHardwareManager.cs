/*
 * Linux drive reporter: all behaviour comes from HardwareManager, and only the logger category
 * differs.
 */
using LauncherSupport.Library.Interfaces;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers.Hardwares;

public class LinuxHardwareManager : HardwareManager
{
    public LinuxHardwareManager(ILogger<LinuxHardwareManager> logger, IDirectoryManager directoryManager) : base(logger, directoryManager)
    {
    }
}
