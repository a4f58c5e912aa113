/*
 * Holds the folder paths of a game installation and its per-user data, and deletes or reads from
 * them on request. SetGameChannelPath fills the channel-relative paths and SetGlobalPath the ones
 * under local application data. Every other method reads those properties, so the matching setter
 * must run first or the path is null. Deletions go through IDirectoryManager, while the crash file
 * is read with static File calls.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Models;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers;

public class GameFileManager
{
    public string UserProfileId { get; private set; }
    public string ScreenshotsFolder { get; private set; }
    public string ShadersFolder { get; private set; }
    public string UserFolder { get; private set; }
    public string KeyBindingsFolder { get; private set; }
    public string CharactersFolder { get; private set; }
    public string ProfilesFolder { get; private set; }
    public string CrashFolder { get; private set; }
    
    private readonly ILogger<GameFileManager> _logger;
    private readonly IDirectoryManager _directoryManager;

    public GameFileManager(ILogger<GameFileManager> logger, IDirectoryManager directoryManager) {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _directoryManager = directoryManager ?? throw new ArgumentNullException(nameof(directoryManager));
    }

    public void SetGameChannelPath(string gameChannelPath)
    {
        UserProfileId = "0";
        ScreenshotsFolder = Path.Combine(gameChannelPath, "ScreenShots");
        UserFolder = Path.Combine(gameChannelPath, "user", "client", UserProfileId);
        KeyBindingsFolder = Path.Combine(UserFolder, "Controls");
        CharactersFolder = Path.Combine(UserFolder, "CustomCharacters");
        ProfilesFolder = Path.Combine(UserFolder, "Profiles");
    }

    public void SetGlobalPath()
    {
        ShadersFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Star Citizen");
        
        CrashFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Star Citizen", "crashes");
    }

    public void DeleteShaders()
    {
        if(!_directoryManager.Exists(ShadersFolder)) return;

        // Every subfolder is removed except one named Crashes in any letter case, which spares the
        // crashes folder that CrashFolder points at. Files directly in ShadersFolder stay.
        var shaderFolders = _directoryManager.GetDirectories(ShadersFolder)
            .Where(f => !f.Name.Equals("Crashes", StringComparison.OrdinalIgnoreCase))
            .ToArray();
            
        foreach(var folder in shaderFolders)
            _directoryManager.Delete(folder.FullName);
    }

    public void DeleteScreenshots()
    {
        _directoryManager.Delete(ScreenshotsFolder);
    }
    
    /// <summary>
    /// Each flag acts independently, and Delete skips any folder that is missing.
    /// </summary>
    public void HandleUserFolder(bool keyBindings, bool profiles, bool characters)
    {
        if (keyBindings)
            _directoryManager.Delete(KeyBindingsFolder);
        if (profiles)
            _directoryManager.Delete(ProfilesFolder);
        if (characters)
            _directoryManager.Delete(CharactersFolder);
    }

    public CrashInfo GetCrashInfo()
    {
        // CrashFolder must first be set by SetGlobalPath; if it is null, Path.Combine throws
        // ArgumentNullException.
        var crashFilePath = Path.Combine(CrashFolder, "build.info");
        
        if (!File.Exists(crashFilePath))
            throw new Exception("Crash info file does not exist");
        
        var lines = File.ReadAllLines(crashFilePath);
        foreach (var line in lines)
        {
            if (line.StartsWith("Crash Digest: "))
            {
                // The first line with the prefix wins; "Crash Digest: 4f2a " yields "4f2a".
                var digestId = line.Substring("Crash Digest: ".Length).Trim();
                return new CrashInfo(digestId);
            }
        }
        
        throw new Exception("Crash Digest line not found in file");
    }
}
