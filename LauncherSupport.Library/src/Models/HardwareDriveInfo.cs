/*
 * One drive's name, format and sizes, with sizes in bytes as DriveInfo reports them;
 * HardwareManager creates one per distinct drive.
 */
using System.Text.Json.Serialization;

namespace LauncherSupport.Library.Models;

public class HardwareDriveInfo
{
    public string? Name { get; set; }
    public long TotalSize { get; set; }
    public long AvailableFreeSpace { get; set; }
    public string? DriveFormat { get; set; }

    [JsonConstructor]
    public HardwareDriveInfo(string name, long totalSize, long availableFreeSpace, string driveFormat)
    {
        Name = name;
        TotalSize = totalSize;
        AvailableFreeSpace = availableFreeSpace;
        DriveFormat = driveFormat;
    }
}
