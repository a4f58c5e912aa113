/*
 * Runs create-directory and fix-permission on folders under Root and reads back their Unix modes.
 * Folders start at owner-only so that a change to read-and-execute for all is visible.
 */
namespace LauncherSupport.Tests;

public class PermissionTests : AppTestBase
{
    /// <summary>
    /// rwx for the owner only, octal 0700.
    /// </summary>
    private const UnixFileMode OwnerOnly = UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute;
    /// <summary>
    /// Adds read and execute for group and others to OwnerOnly, giving octal 0755.
    /// </summary>
    private const UnixFileMode ReadAndExecuteForAll = OwnerOnly
        | UnixFileMode.GroupRead | UnixFileMode.GroupExecute
        | UnixFileMode.OtherRead | UnixFileMode.OtherExecute;

    [Fact]
    public void CreateDirectory_CreatesTheFoldersAndSetsTheirPermissions()
    {
        var existing = Directory.CreateDirectory(Path.Combine(Root, "existing"), OwnerOnly).FullName;
        // Neither level exists yet, so both must be created, and the deepest one must be 0755.
        var created = Path.Combine(Root, "new", "nested");

        var result = Run("create-directory", "--path", existing, "--path", created);

        Assert.True(result.GetProperty("IsSuccess").GetBoolean());
        Assert.Equal(ReadAndExecuteForAll, File.GetUnixFileMode(existing));
        Assert.Equal(ReadAndExecuteForAll, File.GetUnixFileMode(created));
        AssertFailure(Run("create-directory"), "ERR_NULL_ARGUMENT");
    }

    [Fact]
    public void FixPermission_SetsTheFoldersThatExistAndPassesOverTheOthers()
    {
        var existing = Directory.CreateDirectory(Path.Combine(Root, "existing"), OwnerOnly).FullName;
        var missing = Path.Combine(Root, "missing");

        // The missing path comes first, so success here shows the command moves past it, and the
        // next check shows it is not created.
        var result = Run("fix-permission", "--path", missing, "--path", existing);

        Assert.True(result.GetProperty("IsSuccess").GetBoolean());
        Assert.Equal(ReadAndExecuteForAll, File.GetUnixFileMode(existing));
        Assert.False(Directory.Exists(missing));
    }
}
