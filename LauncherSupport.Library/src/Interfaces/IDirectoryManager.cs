/*
 * Directory operations the managers depend on, returning System.IO.Abstractions types so an
 * implementation can sit over any IFileSystem.
 */
using System.IO.Abstractions;
using System.Security.AccessControl;

namespace LauncherSupport.Library.Interfaces;

public interface IDirectoryManager 
{
    void Create(params string[] paths);
    bool Exists(string path);
    void Delete(string path);
    IDirectoryInfo[] GetDirectories(string path);
    DirectorySecurity GetAccessControl(string path);
    string GetDirectoryRoot(string path);
}
