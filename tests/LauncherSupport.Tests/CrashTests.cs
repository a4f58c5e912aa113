/*
 * Checks the crash info command against a build.info file that each test writes into the crash
 * folder that GlobalFolders resolves under DataHome. It also checks that deleting shaders leaves
 * that folder in place.
 */
namespace LauncherSupport.Tests;

public class CrashTests : AppTestBase
{
    [Fact]
    public void Info_ReadsTheDigestFromBuildInfo()
    {
        var crashFolder = Directory.CreateDirectory(GlobalFolders().CrashFolder).FullName;
        // The digest line sits among other lines and ends in two spaces, so the expected "abc-123"
        // shows the value is found by its label and trimmed.
        File.WriteAllLines(Path.Combine(crashFolder, "build.info"), ["Branch: live", "Crash Digest: abc-123  ", "Build: 42"]);

        var result = Run("crash", "info");

        Assert.True(result.GetProperty("IsSuccess").GetBoolean());
        Assert.Equal("abc-123", result.GetProperty("Payload").GetProperty("DigestId").GetString());
    }

    [Fact]
    public void Info_FailsWithoutTheFileOrWithoutADigestLine()
    {
        // Runs before the crash folder exists, so the missing-file failure is checked first.
        AssertFailure(Run("crash", "info"), "Crash info file does not exist");

        var crashFolder = Directory.CreateDirectory(GlobalFolders().CrashFolder).FullName;
        File.WriteAllLines(Path.Combine(crashFolder, "build.info"), ["Branch: live", "Build: 42"]);
        AssertFailure(Run("crash", "info"), "Crash Digest line not found in file");
    }

    [Fact]
    public void DeletingShaders_KeepsTheCrashFolder()
    {
        var (gameFolder, crashFolder) = GlobalFolders();
        Directory.CreateDirectory(crashFolder);
        File.WriteAllLines(Path.Combine(crashFolder, "build.info"), ["Crash Digest: abc-123"]);
        var shaderCaches = new[] { Path.Combine(gameFolder, "shaders"), Path.Combine(gameFolder, "cache_1.0") };
        foreach (var shaderCache in shaderCaches)
            Directory.CreateDirectory(shaderCache);

        // The shader caches live in the game folder under DataHome, not under the --path folder,
        // which this test never creates.
        Assert.True(Run("delete-settings", "--path", Path.Combine(Root, "LIVE"), "--shaders").GetProperty("IsSuccess").GetBoolean());

        Assert.All(shaderCaches, shaderCache => Assert.False(Directory.Exists(shaderCache)));
        // The crash folder sits inside the same game folder, so a digest that still reads back
        // shows it survived.
        Assert.Equal("abc-123", Run("crash", "info").GetProperty("Payload").GetProperty("DigestId").GetString());
    }
}
