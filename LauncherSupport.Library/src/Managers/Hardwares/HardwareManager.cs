/*
 * Reports size, free space and format for each distinct drive holding the given directories. Each
 * path is matched to the longest mount point that contains it, falling back to the path's root.
 * Results are keyed by drive name, so several directories on one drive give a single entry.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Models;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers.Hardwares;

public class HardwareManager : IHardwareManager
{
    private readonly ILogger<HardwareManager> _logger;
    private readonly IDirectoryManager _directoryManager;

    public HardwareManager(ILogger<HardwareManager> logger, IDirectoryManager directoryManager)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _directoryManager = directoryManager ?? throw new ArgumentNullException(nameof(directoryManager));
    }

    public HardwareDriveInfo[] GetDrivesInfo(string[] directoriesPath)
    {
        try
        {
            var driveInfo = new Dictionary<string, HardwareDriveInfo>();
            var mountPoints = DriveInfo.GetDrives().Select(drive => drive.Name).ToArray();
            
            foreach (var directoryPath in directoriesPath)
            {
                // The drive is the longest mount point that holds the path, not "/" for a path on another mount.
                var fullPath = Path.GetFullPath(directoryPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Both sides end in a separator, so /mnt/data2 does not match /mnt/data. With
                // mounts / and /mnt/data, /mnt/data/games becomes /mnt/data/games/; both mounts
                // match and the longer /mnt/data wins.
                var driveName = mountPoints
                    .Where(name => fullPath.StartsWith(name.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                    .MaxBy(name => name.Length) ?? _directoryManager.GetDirectoryRoot(directoryPath);
                if (!driveInfo.ContainsKey(driveName))
                {
                    // DriveInfo size properties throw IOException for a drive that is not ready.
                    // The catch below logs and rethrows, so one such drive fails the whole call.
                    var drive = new DriveInfo(driveName);
                    
                    driveInfo.Add(driveName, new HardwareDriveInfo(drive.Name, drive.TotalSize, drive.AvailableFreeSpace, drive.DriveFormat));
                    
                    _logger.LogInformation($"[HardwareManager] - Drive info for drive: {driveName}");
                }
            }

            return driveInfo.Values.ToArray();
        }
        catch (Exception ex)
        {
            _logger.LogError($"[HardwareManager] - Error when requesting drive info for directories: {ex.Message}");
            throw;
        }
    }
}
