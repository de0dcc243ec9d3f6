/*
 * Application error raised when an OAuth scope was not granted; the message quotes the scope name.
 */
namespace Core.Exceptions;

public class OAuthScopeNotAuthorizedException : AppException
{
    public OAuthScopeNotAuthorizedException(string scopeName) : base($"The required access right named '{scopeName}' was not granted.") { }
}
