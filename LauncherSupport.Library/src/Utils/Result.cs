/*
 * Outcome envelope for MainOperations: a success flag, an ErrorCode and a payload that holds data
 * on success and a message string on failure.
 */
using System.Text.Json.Serialization;

namespace LauncherSupport.Library.Utils;

public class Result<T>
{
    public bool IsSuccess { get; }
    public ErrorCode ErrorCode { get; }
    public T? Payload { get; }

    [JsonConstructor]
    public Result(bool success, ErrorCode error, T? payload)
    {
        IsSuccess = success;
        ErrorCode = error;
        Payload = payload;
    }

    /// <summary>
    /// Always builds a Result&lt;string&gt; with a null payload, whatever T it is called through.
    /// </summary>
    public static Result<string> Success() => new Result<string>(true, ErrorCode.Success, null);

    public static Result<T> Success(T message) => new Result<T>(true, ErrorCode.Success, message);
    
    public static Result<string> Failure(ErrorCode error, string message) => new Result<string>(false, error, message);

    public static Result<string> Failure(string message) => new Result<string>(false, ErrorCode.Failed, message);
}
