/*
 * Runtime OS checks that the manager factories use; on a platform matching neither, the factories
 * throw.
 */
using System.Runtime.InteropServices;

namespace LauncherSupport.Library.Utils;

public static class OSIdentifier
{
    public static bool IsWindows => RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
    public static bool IsLinux => RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
}
