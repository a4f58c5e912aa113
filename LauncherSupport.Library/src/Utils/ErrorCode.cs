/*
 * Status codes in Result: Failed pairs with ERR_ messages, Error with exception text.
 */
namespace LauncherSupport.Library.Utils;

public enum ErrorCode { 
    Success = 0, 
    Failed = 25, 
    Error = 50, 
    Crash = 100 
}
