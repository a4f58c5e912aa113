/*
 * Validates input, calls the managers and returns outcomes as Result objects rather than
 * exceptions. Directory creation and permission fixing share path filtering and the permission
 * manager chosen for the OS. Local-settings deletion and crash lookup use a shared GameFileManager
 * whose paths must be set before use, and drive info uses the hardware manager chosen for the OS.
 * Expected failures carry ErrorCode.Failed with an ERR_ code; other exceptions carry
 * ErrorCode.Error with the exception message.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Managers;
using LauncherSupport.Library.Managers.Hardwares;
using LauncherSupport.Library.Managers.Permissions;
using LauncherSupport.Library.Models.Commands;
using LauncherSupport.Library.Utils;

namespace LauncherSupport.Library.Models;

public class MainOperations
{
    private IDirectoryManager _directoryManager;
    private GameFileManager _gameFileManager;
    private PermissionManagerFactory _permissionManagerFactory;
    private HardwareManagerFactory _hardwareManagerFactory;

    public MainOperations(IDirectoryManager directoryManager, GameFileManager gameFileManager, PermissionManagerFactory permissionManagerFactory, HardwareManagerFactory hardwareManagerFactory)
    {
        _directoryManager = directoryManager ?? throw new ArgumentNullException(nameof(directoryManager));
        _gameFileManager = gameFileManager ?? throw new ArgumentNullException(nameof(gameFileManager));
        _permissionManagerFactory = permissionManagerFactory ?? throw new ArgumentNullException(nameof(permissionManagerFactory));
        _hardwareManagerFactory = hardwareManagerFactory ?? throw new ArgumentNullException(nameof(hardwareManagerFactory));
    }
    
    /// <summary>
    /// Directories are created before permissions are applied, so a permission failure leaves the
    /// created directories in place. E.g. {null, "", "/games"} creates and fixes only /games.
    /// </summary>
    public Result<String> CreateDirectories(string?[] directoriesPath)
    {
        try
        {
            var validDirectories = ValidateDirectoriesPath(directoriesPath);
            _directoryManager.Create(validDirectories);
            
            FixPermissionsByOSPlatform(validDirectories);
            
            return Result<string>.Success();
        }
        catch (UnauthorizedAccessException ) 
        {
            return Result<string>.Failure(ErrorMessage.ERR_UNAUTHORIZED);
        } 
        catch (ArgumentNullException) 
        {
            // A null array also lands here, since LINQ Where throws ArgumentNullException on a
            // null source.
            return Result<string>.Failure(ErrorMessage.ERR_NULL_ARGUMENT);
        } 
        catch (Exception ex) 
        {
            return Result<string>.Failure(ErrorCode.Error, ex.Message);
        }
    }

    /// <summary>
    /// There is no UnauthorizedAccessException case here, so access errors come back as
    /// ErrorCode.Error with the exception text.
    /// </summary>
    public Result<string> FixPermissions(string?[] directoriesPath)
    {
        try
        {
            var validDirectories = ValidateDirectoriesPath(directoriesPath);
            FixPermissionsByOSPlatform(validDirectories);
            
            return Result<string>.Success();
        } 
        catch (ArgumentNullException) 
        {
            return Result<string>.Failure(ErrorMessage.ERR_NULL_ARGUMENT);
        } 
        catch (Exception ex) 
        {
            return Result<string>.Failure(ErrorCode.Error, ex.Message);
        }
    }

    private string?[] ValidateDirectoriesPath(string[] directoriesPath) {
        // Only null and empty strings are dropped; whitespace-only paths pass through.
        var validDirectories = directoriesPath.Where(directory => directory != null && directory != String.Empty).ToArray();
        if (validDirectories == null || validDirectories.Length == 0) {
            // A list that is all null or empty is reported as a null argument.
            throw new ArgumentNullException();
        }
        return validDirectories;
    }

    private void FixPermissionsByOSPlatform(string[] validDirectories)
    {
        // Handle permissions based on OS
        try {
            // The manager is resolved on each call, and its exceptions,
            // PlatformNotSupportedException included, reach the public method's catch blocks.
            var permissionManager = _permissionManagerFactory.GetPermissionManager();
            permissionManager.ManagePermissions(validDirectories);
        } catch (Exception) {
            throw;
        }
    }
    
    public Result<String> DeleteLocalSettings(DeleteLocalSettingsCommand deleteLocalSettingsCommand)
    {   
        // The command itself must not be null; only a blank DirectoryPath becomes
        // ERR_NULL_ARGUMENT, returned before any path is set.
        if (String.IsNullOrWhiteSpace(deleteLocalSettingsCommand.DirectoryPath))
        {
            return Result<string>.Failure(ErrorMessage.ERR_NULL_ARGUMENT);
        }
        
        try
        {
            // Both setters run before any deletion because DeleteShaders needs ShadersFolder from
            // SetGlobalPath. These paths belong to the singleton's one GameFileManager, so they
            // stay set after the call.
            _gameFileManager.SetGameChannelPath(deleteLocalSettingsCommand.DirectoryPath);
            _gameFileManager.SetGlobalPath();
            
            if(deleteLocalSettingsCommand.Shaders)
                _gameFileManager.DeleteShaders();
                
            if(deleteLocalSettingsCommand.Screenshots)
                _gameFileManager.DeleteScreenshots();
                
            // KeyBindings, Preferences and Characters take effect only when Users is set.
            if (deleteLocalSettingsCommand.Users)
                _gameFileManager.HandleUserFolder(deleteLocalSettingsCommand.KeyBindings, deleteLocalSettingsCommand.Preferences, deleteLocalSettingsCommand.Characters);
            
            return Result<string>.Success();
        }
        catch (UnauthorizedAccessException ) 
        {
            return Result<string>.Failure(ErrorMessage.ERR_UNAUTHORIZED);
        } 
        catch (Exception ex) 
        {
            return Result<string>.Failure(ErrorCode.Error, ex.Message);
        }
    }

    /// <summary>
    /// Returns object because a success is a Result&lt;HardwareDriveInfo[]&gt; while failures are
    /// Result&lt;string&gt;.
    /// </summary>
    public object HardwareDriveInfo(string[] directoriesPath)
    {
        // Validate the directory path
        try
        {
            var validDirectories = ValidateDirectoriesPath(directoriesPath);
            var hardwareDriveInfo = HardwareDriveInfoByOSPlatform(validDirectories);
            
            return Result<HardwareDriveInfo[]>.Success(hardwareDriveInfo);
        } 
        catch (ArgumentNullException) 
        {
            return Result<string>.Failure(ErrorMessage.ERR_NULL_ARGUMENT);
        } 
        catch (Exception ex) 
        {
            return Result<string>.Failure(ErrorCode.Error, ex.Message);
        }
    }
    
    private HardwareDriveInfo[] HardwareDriveInfoByOSPlatform(string[] validDirectories)
    {
        // Retrieve drive info based on OS
        try {
            var hardwareManager = _hardwareManagerFactory.GetHardwareManager();
            return hardwareManager.GetDrivesInfo(validDirectories);
        } catch (Exception) {
            throw;
        }
    }

    public object GetCrashInfo()
    {
        try
        {
            // SetGlobalPath must run first, since GetCrashInfo combines CrashFolder. A missing
            // file or digest line comes back as ErrorCode.Error with its message.
            _gameFileManager.SetGlobalPath();
            var crashInfo = _gameFileManager.GetCrashInfo();
            return Result<CrashInfo>.Success(crashInfo);
        }
        catch (Exception ex)
        {
            return Result<string>.Failure(ErrorCode.Error, ex.Message);
        }
    }
}
