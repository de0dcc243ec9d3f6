using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using Core.Extensions;

namespace Core;

public static class Utility
{
    private const string NonceCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-._~";

    /// <summary>
    /// Random text made of the characters a URL needs no escaping for.
    /// </summary>
    public static string CreateNonce(int length)
    {
        var bytes = new byte[length];
        using (var random = RandomNumberGenerator.Create())
        {
            random.GetBytes(bytes);
        }
        return new string(bytes.Select(b => NonceCharacters[b % NonceCharacters.Length]).ToArray());
    }

    public static string GetApplicationExePath() => Assembly.GetEntryAssembly().GetPath(false);

    public static string GetApplicationPath() => AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// True when the field took a new value.
    /// </summary>
    public static bool SetValue<T>(ref T field, T value)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }
        field = value;
        return true;
    }

    /// <summary>
    /// The replaced value, when not null, is handed to onReplaced, for example to dispose it.
    /// </summary>
    public static bool SetValue<T>(ref T field, T value, Action<T> onReplaced)
    {
        var previous = field;
        if (!SetValue(ref field, value))
        {
            return false;
        }
        if (previous is not null)
        {
            onReplaced(previous);
        }
        return true;
    }

    public static bool SetValue(ref string? field, string? value, bool ignoreCase)
    {
        if (string.Equals(field, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
        {
            return false;
        }
        field = value;
        return true;
    }

    /// <summary>
    /// Turns an empty (or, unless allowWhiteSpace, a blank) string into null, trimming it first
    /// when asked. True when a string remains.
    /// </summary>
    public static bool StringOrNull(ref string? s, bool trim = true, bool allowWhiteSpace = false)
    {
        if (s is not null && trim)
        {
            s = s.Trim();
        }
        if (allowWhiteSpace ? string.IsNullOrEmpty(s) : string.IsNullOrWhiteSpace(s))
        {
            s = null;
        }
        return s is not null;
    }

    /// <summary>
    /// Arguments alternate name and value; a missing last value counts as null.
    /// </summary>
    public static Dictionary<string, string?> StringsToDictionary(string?[] namesAndValues)
    {
        var result = new Dictionary<string, string?>();
        for (var i = 0; i < namesAndValues.Length; i += 2)
        {
            result[namesAndValues[i]!] = i + 1 < namesAndValues.Length ? namesAndValues[i + 1] : null;
        }
        return result;
    }

    /// <summary>
    /// Runs callback and returns what it threw, or null. With failAssert the exception is written
    /// to the debug output.
    /// </summary>
    public static Exception? Try(Action callback, bool failAssert = true)
    {
        try
        {
            callback();
            return null;
        }
        catch (Exception exception)
        {
            if (failAssert)
            {
                Debug.WriteLine(exception);
            }
            return exception;
        }
    }
}
