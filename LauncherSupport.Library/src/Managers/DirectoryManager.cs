/*
 * Performs directory operations through an injected IFileSystem, so callers create, check, delete,
 * list and inspect directories without static file APIs. Each call forwards to the file system,
 * and creations and deletions are logged.
 */
using System.IO.Abstractions;
using System.Security.AccessControl;
using LauncherSupport.Library.Interfaces;
using Microsoft.Extensions.Logging;

namespace LauncherSupport.Library.Managers;

public class DirectoryManager : IDirectoryManager
{
    private readonly ILogger<DirectoryManager> _logger;
    private readonly IFileSystem _fileSystem;

    public DirectoryManager(ILogger<DirectoryManager> logger, IFileSystem fileSystem)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
    }

    /// <summary>
    /// Paths are handled in order, and an existing directory is only logged, so repeated calls
    /// succeed. An empty array does nothing.
    /// </summary>
    public void Create(params string[] paths)
    {
        foreach (string path in paths)
        { 
            if(!Exists(path))
            {
                _fileSystem.Directory.CreateDirectory(path);
                _logger.LogInformation($"[DirectoryManager] - Directory {path} created.");
            }
            else
            {
                _logger.LogInformation("[DirectoryManager] - Directory already exist: " + path);
            }
        }
    }

    public bool Exists(string path)
    {
        return _fileSystem.Directory.Exists(path);
    }

    /// <summary>
    /// Deletes recursively, contents included; a path that does not exist is skipped rather than
    /// raising an error.
    /// </summary>
    public void Delete(string path)
    {
        if(Exists(path))
        {
            _fileSystem.Directory.Delete(path, true);
            _logger.LogInformation($"[DirectoryManager] - Directory {path} deleted.");
        }
    }

    public IDirectoryInfo GetDirectoryInfo(string path)
    {
        return _fileSystem.DirectoryInfo.New(path);
    }

    public IDirectoryInfo[] GetDirectories(string path)
    {
        return GetDirectoryInfo(path).GetDirectories();
    }

    public DirectorySecurity GetAccessControl(string path)
    {
        return _fileSystem.DirectoryInfo.New(path).GetAccessControl();
    }

    public string GetDirectoryRoot(string path)
    {
        // Returns the root of the path, e.g. C:\Games\Live gives C:\ and /home/user/games gives /.
        return _fileSystem.Directory.GetDirectoryRoot(path);
    }
}
