/*
 * Builds inheritable access rules for well-known identities into a DirectorySecurity object, then
 * writes that whole object onto a directory, so rules must be added before applying.
 */
using System.IO;

using System.Security.AccessControl;
using System.Security.Principal;

namespace LauncherSupport.Library.Utils;

public class FileSystemSecurityHelper
{
    public static void AddAccessRule(DirectorySecurity security, WellKnownSidType sidType, FileSystemRights rights, AccessControlType controlType)
    {
        // ContainerInherit and ObjectInherit with PropagationFlags.None extend the rule to the
        // directory's subfolders and files at every depth; passing null as the domain SID suits
        // only SID types that need no domain.
        FileSystemAccessRule rule = new FileSystemAccessRule(new SecurityIdentifier(sidType, null), rights, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, controlType);
        security.AddAccessRule(rule);
    }

    public static void ApplySecuritySettings(string path, DirectorySecurity security)
    {
        new DirectoryInfo(path).SetAccessControl(security);
    }
}
