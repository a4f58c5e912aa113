/*
 * Grants access rights on each listed directory that exists by adding allow rules to its current
 * security settings and writing them back. Any exception stops the loop and is logged and
 * rethrown, so directories already processed keep their new rules.
 */
using LauncherSupport.Library.Interfaces;
using LauncherSupport.Library.Utils;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers.Permissions;

public class WindowsPermissionManager : IPermissionManager
{
    private readonly ILogger<WindowsPermissionManager> _logger;
    private readonly IDirectoryManager _directoryManager;

    public WindowsPermissionManager(ILogger<WindowsPermissionManager> logger, IDirectoryManager directoryManager)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _directoryManager = directoryManager ?? throw new ArgumentNullException(nameof(directoryManager));
    }

    public void ManagePermissions(string[] directoriesPath)
    {   
        try
        {
            foreach (var directoryPath in directoriesPath)
            {
                // Missing directories are skipped without a log entry.
                if (_directoryManager.Exists(directoryPath))
                {
                    // The rules are added to the directory's own security object as read here, not
                    // to a new one.
                    var directorySecurity = _directoryManager.GetAccessControl(directoryPath);
                    
                    // Add new Access Role
                    FileSystemSecurityHelper.AddAccessRule(directorySecurity, WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl, AccessControlType.Allow);
                    // Administrators, SYSTEM and Users get FullControl; Authenticated Users get
                    // Modify together with Synchronize.
                    FileSystemSecurityHelper.AddAccessRule(directorySecurity, WellKnownSidType.LocalSystemSid, FileSystemRights.FullControl, AccessControlType.Allow);
                    FileSystemSecurityHelper.AddAccessRule(directorySecurity, WellKnownSidType.BuiltinUsersSid, FileSystemRights.FullControl, AccessControlType.Allow);
                    FileSystemSecurityHelper.AddAccessRule(directorySecurity, WellKnownSidType.AuthenticatedUserSid, FileSystemRights.Modify | FileSystemRights.Synchronize, AccessControlType.Allow);

                    // Changes to directorySecurity stay in memory until they are written back to
                    // the directory here.
                    FileSystemSecurityHelper.ApplySecuritySettings(directoryPath, directorySecurity);
                    _logger.LogInformation($"[WindowsPermissionManager] - Managed permissions for: {directoryPath}");
                }
            }
            
            _logger.LogInformation($"[WindowsPermissionManager] - Managed permissions.");
        }
        catch (Exception ex)
        {
            _logger.LogError($"[WindowsPermissionManager] - Error when managing permissions for directories: {ex.Message}");
            throw;
        }
    }
}
