/*
 * Fixed failure texts that MainOperations returns as Result payloads with ErrorCode.Failed.
 */
namespace LauncherSupport.Library.Utils;

public static class ErrorMessage
{
    public static readonly string ERR_UNKNOWN = "ERR_UNKNOWN";
    public static readonly string ERR_UNAUTHORIZED = "ERR_UNAUTHORIZED";
    public static readonly string ERR_NULL_ARGUMENT = "ERR_NULL_ARGUMENT";

}
