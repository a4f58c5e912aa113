/*
 * Checks the child exit code: nonzero for an unknown command, zero for a valid drive-info run.
 */
namespace LauncherSupport.Tests;

public class ExitCodeTests : AppTestBase
{
    [Fact]
    public void UnknownCommandExitsNonZero_AndAGoodCommandZero()
    {
        Assert.NotEqual(0, RunApp("unknown-command").ExitCode);
        Assert.Equal(0, RunApp("hardware", "drive-info", "--path", Root).ExitCode);
    }
}
