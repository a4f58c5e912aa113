/*
 * Request data for DeleteLocalSettings: the game channel path plus flags choosing what to delete.
 */
namespace LauncherSupport.Library.Models.Commands;

public class DeleteLocalSettingsCommand
{
    public string DirectoryPath { get; set; }
    public bool Shaders { get; set; }
    public bool Screenshots { get; set; }
    public bool Users { get; set; }
    public bool KeyBindings { get; set; }
    /// <summary>
    /// Used only when Users is set, together with KeyBindings and Characters; Preferences removes
    /// the Profiles folder.
    /// </summary>
    public bool Preferences { get; set; }
    public bool Characters { get; set; }
    
    public DeleteLocalSettingsCommand(string directoryPath, bool shaders, bool screenshots, bool users, bool keyBindings, bool preferences, bool characters)
    {
        DirectoryPath = directoryPath;
        Shaders = shaders;
        Screenshots = screenshots;
        Users = users;
        KeyBindings = keyBindings;
        Preferences = preferences;
        Characters = characters;
    }
}
