/*
 * Reports drive details for the drives holding the given directories.
 */
using LauncherSupport.Library.Models;

namespace LauncherSupport.Library.Interfaces;

public interface IHardwareManager
{
    HardwareDriveInfo[] GetDrivesInfo(string[] directoriesPath);
}
