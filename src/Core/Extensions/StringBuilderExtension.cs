using System.Text;

namespace Core.Extensions;

public static class StringBuilderExtension
{
    /// <summary>
    /// Appends s only when the builder already holds text, as a separator between parts.
    /// </summary>
    public static StringBuilder AppendWithLength(this StringBuilder builder, string s) => builder.Length > 0 ? builder.Append(s) : builder;

    /// <summary>
    /// Makes the text end in a blank line, adding only the line ends that are missing. With strict
    /// an empty builder stays empty.
    /// </summary>
    public static StringBuilder EndWithDoubleCrLf(this StringBuilder builder, bool strict = false)
    {
        if (strict && builder.Length == 0)
        {
            return builder;
        }
        while (!builder.ToString().EndsWith("\r\n\r\n"))
        {
            builder.Append(builder.ToString().EndsWith("\r") ? "\n" : "\r\n");
        }
        return builder;
    }
}
