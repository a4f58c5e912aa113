namespace LauncherSupport.Tests;

public class CrashTests : AppTestBase
{
    [Fact]
    public void Info_ReadsTheDigestFromBuildInfo()
    {
        var crashFolder = Directory.CreateDirectory(GlobalFolders().CrashFolder).FullName;
        File.WriteAllLines(Path.Combine(crashFolder, "build.info"), ["Branch: live", "Crash Digest: abc-123  ", "Build: 42"]);

        var result = Run("crash", "info");

        Assert.True(result.GetProperty("IsSuccess").GetBoolean());
        Assert.Equal("abc-123", result.GetProperty("Payload").GetProperty("DigestId").GetString());
    }

    [Fact]
    public void Info_FailsWithoutTheFileOrWithoutADigestLine()
    {
        AssertFailure(Run("crash", "info"), "Crash info file does not exist");

        var crashFolder = Directory.CreateDirectory(GlobalFolders().CrashFolder).FullName;
        File.WriteAllLines(Path.Combine(crashFolder, "build.info"), ["Branch: live", "Build: 42"]);
        AssertFailure(Run("crash", "info"), "Crash Digest line not found in file");
    }
}
