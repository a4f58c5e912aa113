/*
 * Applies the platform's access rights to each given directory.
 */
namespace LauncherSupport.Library.Interfaces;

public interface IPermissionManager
{
    void ManagePermissions(string[] directoriesPath);
}
