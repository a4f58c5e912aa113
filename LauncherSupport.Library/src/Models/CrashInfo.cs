/*
 * Holds the crash digest read from the crash build file.
 */
using System.Text.Json.Serialization;

namespace LauncherSupport.Library.Models;

public class CrashInfo
{
    public string DigestId { get; set; }

    [JsonConstructor]
    public CrashInfo(String digestId)
    {
        DigestId = digestId;
    }
}
