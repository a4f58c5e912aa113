/*
 * Sets mode rwxr-xr-x on each listed directory that exists, by parsing the symbolic string into
 * Mono.Unix permission bits and calling chmod. The first failing chmod stops the loop and leaves
 * the directories before it already changed; the error is logged and rethrown.
 */
using LauncherSupport.Library.Interfaces;
using Mono.Unix.Native;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers.Permissions;

public class LinuxPermissionManager : IPermissionManager
{
    private readonly ILogger<LinuxPermissionManager> _logger;
    private readonly IDirectoryManager _directoryManager;

    public LinuxPermissionManager(ILogger<LinuxPermissionManager> logger, IDirectoryManager directoryManager)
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
                // Missing directories are skipped, yet they are still logged below as managed.
                if (_directoryManager.Exists(directoryPath))
                {
                    // rwxr-xr-x is octal 755: the owner can read, write and execute; group and
                    // others can read and execute.
                    SetPermissions(directoryPath, "rwxr-xr-x");
                }
                _logger.LogInformation($"[LinuxPermissionManager] - Managed permissions for: {directoryPath}");
            }
            _logger.LogInformation($"[LinuxPermissionManager] - Managed permissions.");
        }
        catch (Exception ex)
        {
            _logger.LogError($"[LinuxPermissionManager] - Error when creating directories: {ex.Message}");
            throw;
        }
    }

    private void SetPermissions(string path, string permissions)
    {
        FilePermissions filePermissions = ParsePermissions(permissions);

        // chmod returns 0 on success; on failure Stdlib.GetLastError supplies the errno used in
        // the message.
        if (Syscall.chmod(path, filePermissions) != 0)
        {
            throw new InvalidOperationException($"[LinuxPermissionManager] - Failed to set permissions for {path}: {Stdlib.GetLastError()}");
        }
    }

    private FilePermissions ParsePermissions(string permissions)
    {
        if (permissions.Length != 9)
        {
            throw new ArgumentException("[LinuxPermissionManager] - Invalid permissions string length.");
        }

        // Each position sets its bit only when it holds its own letter, and any other character,
        // such as '-', leaves the bit clear. For rwxr-xr-x, positions 0, 1, 2, 3, 5, 6 and 8 set
        // bits, giving 755.
        FilePermissions filePermissions = 0;

        if (permissions[0] == 'r') filePermissions |= FilePermissions.S_IRUSR;
        if (permissions[1] == 'w') filePermissions |= FilePermissions.S_IWUSR;
        if (permissions[2] == 'x') filePermissions |= FilePermissions.S_IXUSR;
        if (permissions[3] == 'r') filePermissions |= FilePermissions.S_IRGRP;
        if (permissions[4] == 'w') filePermissions |= FilePermissions.S_IWGRP;
        if (permissions[5] == 'x') filePermissions |= FilePermissions.S_IXGRP;
        if (permissions[6] == 'r') filePermissions |= FilePermissions.S_IROTH;
        if (permissions[7] == 'w') filePermissions |= FilePermissions.S_IWOTH;
        if (permissions[8] == 'x') filePermissions |= FilePermissions.S_IXOTH;

        return filePermissions;
    }
}
