/*
 * Builds a LIVE channel tree under Root with four folders: screenshots, key bindings, preferences
 * and custom characters. Each test then runs delete-settings with a chosen set of flags and checks
 * which of those folders remain.
 */
namespace LauncherSupport.Tests;

public class DeleteSettingsTests : AppTestBase
{
    private string Channel => Path.Combine(Root, "LIVE");
    private string Screenshots => Path.Combine(Channel, "ScreenShots");
    private string KeyBindings => Path.Combine(Channel, "user", "client", "0", "Controls");
    private string Preferences => Path.Combine(Channel, "user", "client", "0", "Profiles");
    private string Characters => Path.Combine(Channel, "user", "client", "0", "CustomCharacters");

    /// <summary>
    /// Runs before every test, so each one starts with all four folders present.
    /// </summary>
    public DeleteSettingsTests()
    {
        foreach (var folder in new[] { Screenshots, KeyBindings, Preferences, Characters })
            Directory.CreateDirectory(folder);
    }

    [Fact]
    public void DeletesOnlyTheNamedCategories()
    {
        // --keybindings is left out even though --user is given, so Controls must survive while
        // the named folders go.
        var result = Run("delete-settings", "--path", Channel, "--screenshots", "--user", "--preferences", "--characters");

        Assert.True(result.GetProperty("IsSuccess").GetBoolean());
        Assert.False(Directory.Exists(Screenshots));
        Assert.False(Directory.Exists(Preferences));
        Assert.False(Directory.Exists(Characters));
        Assert.True(Directory.Exists(KeyBindings));
    }

    [Fact]
    public void UserCategoriesActOnlyWithUser()
    {
        // Without --user the three user flags remove nothing, and screenshots stays because
        // --screenshots is not given.
        Run("delete-settings", "--path", Channel, "--keybindings", "--preferences", "--characters");
        Assert.All(new[] { Screenshots, KeyBindings, Preferences, Characters }, folder => Assert.True(Directory.Exists(folder)));

        // With --user, only the named user category is removed; key bindings and characters are
        // not implied.
        Run("delete-settings", "--path", Channel, "--user", "--preferences");
        Assert.False(Directory.Exists(Preferences));
        Assert.True(Directory.Exists(KeyBindings));
        Assert.True(Directory.Exists(Characters));
    }

    [Fact]
    public void WithoutAPath_FailsWithNullArgument()
    {
        // Omitting --path fails with this payload rather than deleting anything.
        AssertFailure(Run("delete-settings", "--screenshots"), "ERR_NULL_ARGUMENT");
    }
}
