/*
 * Base exception for application errors, carrying only a message.
 */
namespace Core.Exceptions;

public class AppException : Exception
{
    public AppException(string message) : base(message) { }
}
