/*
 * String helpers for extracting letter or digit runs, encoding, SHA-256 hashing, and tolerant
 * parsing to dates and numbers. GetLetters and GetNumbers walk the characters through Enum with a
 * callback that returns false to end the walk early. ToNumber falls back to a caller-supplied
 * default, and the XML helpers build on it.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Core.Extensions;

public static class StringExtension
{
    /// <summary>
    /// startingIndex skips that many characters of any kind before collecting. For "ab1cd" with
    /// startingIndex 1 the result is "bcd", or "b" when stopAtFirstNonLetter is set. Returns null
    /// when nothing was collected.
    /// </summary>
    public static string? GetLetters(this string s, uint startingIndex = 0, bool stopAtFirstNonLetter = false)
    {
        if (string.IsNullOrEmpty(s))
        {
            return null;
        }

        StringBuilder result = new();

        s.Enum(c =>
        {
            if (startingIndex > 0)
            {
                startingIndex--;
            }
            else if (char.IsLetter(c))
            {
                result.Append(c);
            }
            else if (stopAtFirstNonLetter)
            {
                return false;
            }
            return true;
        });

        return result.Length > 0 ? result.ToString() : null;
    }

    /// <summary>
    /// The point check runs before the digit check, and a second point counts as a non-number. For
    /// "v1.2.3" with allowDecimal the result is "1.23"; with stopAtFirstNonNumber also set it is
    /// null, because 'v' ends the walk at once.
    /// </summary>
    public static string? GetNumbers(this string s, uint startingIndex = 0, bool allowDecimal = false, bool stopAtFirstNonNumber = false)
    {
        if (string.IsNullOrEmpty(s))
        {
            return null;
        }

        StringBuilder result = new();

        s.Enum(c =>
        {
            if (startingIndex > 0)
            {
                startingIndex--;
            }
            else if ((c == '.') && allowDecimal)
            {
                result.Append(c);
                allowDecimal = false; // Only allow 1 decimal
            }
            else if (char.IsDigit(c))
            {
                result.Append(c);
            }
            else if (stopAtFirstNonNumber)
            {
                return false;
            }
            return true;
        });

        return result.Length > 0 ? result.ToString() : null;
    }

    /// <summary>
    /// Treats null as length 0, so callers need no null check.
    /// </summary>
    public static int SafeLength(this string? s) => s is null ? 0 : s.Length;

    public static string ToBase64(this string s, Encoding? encoding = null) => Convert.ToBase64String((encoding ?? Encoding.UTF8).GetBytes(s));

    public static byte[] ToBytes(this string s, Encoding? encoding = null) => (encoding ?? Encoding.UTF8).GetBytes(s);

    public static string? ToHash(this string s, Encoding? encoding = null) => (encoding ?? Encoding.UTF8).GetString(s.ToHashBytes(encoding));

    public static byte[] ToHashBytes(this string s, Encoding? encoding = null) => SHA256.HashData(s.ToBytes(encoding));

    /// <summary>
    /// SHA-256 yields 32 bytes, so with the default options the Base64 text is 44 characters with
    /// no line breaks.
    /// </summary>
    public static string ToHashBytesEncoded(this string s, Encoding? encoding = null, Base64FormattingOptions options = Base64FormattingOptions.None) =>
        Convert.ToBase64String(s.ToHashBytes(encoding), options);

    /// <summary>
    /// Returns DateTime.MinValue when the checks or the parse fail and throwException is false.
    /// Only text ending in Z or UTC, in any case, is converted to local time.
    /// </summary>
    public static DateTime ToDateTime(this string? s, bool toLocalTime = true, bool throwException = true)
    {
        DateTime result = DateTime.MinValue;
        if (Utility.StringOrNull(ref s, true, false) && DateTime.TryParse(s, out result))
        {
            if (toLocalTime && (s!.EndsWith("Z", StringComparison.OrdinalIgnoreCase) || s.EndsWith("UTC", StringComparison.OrdinalIgnoreCase)))
            {
                result = result.ToLocalTime();
            }
        }
        else if (throwException)
        {
            throw new Exception($"'{s}' could not be converted to a Date and Time.");
        }

        return result;
    }

    /// <summary>
    /// For types IsFloating rejects, the text is cut at its first point before conversion, so
    /// "223.4" becomes 223 and ".22" gives the default. result keeps defaultValue unless the
    /// conversion and assignment inside Utility.Try complete, and null or whitespace text also
    /// gives the default.
    /// </summary>
    public static T ToNumber<T>(this string? s, T defaultValue = default)
    {
        T result = defaultValue;

        if (!string.IsNullOrWhiteSpace(s))
        {
            if (!typeof(T).IsFloating() && s!.Contains('.'))
            {
                if (s[0] == '.')
                {   // ".22"
                    return defaultValue;
                }

                s = s[..s.IndexOf(".")]; // "223.4" : strip the decimal portion
            }

            // https://stackoverflow.com/a/863944/3110997
            Utility.Try(() => result = (T)Convert.ChangeType(s, typeof(T)));
        }
        return result;
    }

    public static string? UrlEncode(this string? s) => WebUtility.UrlEncode(s);
}
