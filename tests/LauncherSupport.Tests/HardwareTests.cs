/*
 * Runs hardware drive-info and compares each JSON entry with what DriveInfo reports in the test
 * process for the same drive. The tests cover merging paths on one drive, resolving a path to its
 * mount, and failing without a path.
 */
namespace LauncherSupport.Tests;

public class HardwareTests : AppTestBase
{
    [Fact]
    public void DriveInfo_GivesOneEntryForTheDriveThatBothPathsAreOn()
    {
        // Both folders are under the same temporary Root, so they share a drive, and the command
        // must merge them into a single entry.
        var first = Directory.CreateDirectory(Path.Combine(Root, "first")).FullName;
        var second = Directory.CreateDirectory(Path.Combine(Root, "second")).FullName;

        var result = Run("hardware", "drive-info", "--path", first, "--path", second);

        Assert.True(result.GetProperty("IsSuccess").GetBoolean());
        var entry = Assert.Single(result.GetProperty("Payload").EnumerateArray());
        var drive = new DriveInfo(Path.GetPathRoot(first)!);
        Assert.Equal(drive.Name, entry.GetProperty("Name").GetString());
        Assert.Equal(drive.DriveFormat, entry.GetProperty("DriveFormat").GetString());
        Assert.Equal(drive.TotalSize, entry.GetProperty("TotalSize").GetInt64());
        var freeSpace = entry.GetProperty("AvailableFreeSpace").GetInt64();
        // Free space can change between the child's reading and this one, so it is only bounded to
        // between 1 and the total size.
        Assert.InRange(freeSpace, 1, drive.TotalSize);
    }

    [Fact]
    public void DriveInfo_NamesTheMountThatThePathIsOn()
    {
        // Takes the first ready mount other than "/", so a match shows the command chose the
        // deeper mount rather than the root.
        var mount = DriveInfo.GetDrives().First(drive => drive.Name != "/" && drive.IsReady);

        // The games subfolder is never created, so the mount is resolved from a path that need not
        // exist.
        var result = Run("hardware", "drive-info", "--path", Path.Combine(mount.Name, "games"));

        var entry = Assert.Single(result.GetProperty("Payload").EnumerateArray());
        Assert.Equal(mount.Name, entry.GetProperty("Name").GetString());
        Assert.Equal(mount.DriveFormat, entry.GetProperty("DriveFormat").GetString());
    }

    [Fact]
    public void DriveInfo_WithoutAPath_FailsWithNullArgument()
    {
        AssertFailure(Run("hardware", "drive-info"), "ERR_NULL_ARGUMENT");
        // An empty --path value gets the same failure as no --path at all.
        AssertFailure(Run("hardware", "drive-info", "--path", ""), "ERR_NULL_ARGUMENT");
    }
}
