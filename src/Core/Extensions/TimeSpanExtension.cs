/*
 * Formats a TimeSpan as readable text such as "1 Day, 2 Hours, 3 Minutes, 4.500 Seconds", leaving
 * out the parts that are zero.
 */
using System.Text;

namespace Core.Extensions;

public static class TimeSpanExtension
{
    /// <summary>
    /// Each part is added only when it is positive, so a zero or negative span yields valueForZero,
    /// or Constants.NA when that is null. lowercase is never applied to that fallback.
    /// </summary>
    public static string ToStringEx(this TimeSpan ts, string? valueForZero = null, bool includeDays = true, bool includeMilliseconds = true, bool lowercase = false, string seperator = ", ")
    {
        StringBuilder b = new();

        void Space() => b.AppendWithLength(seperator ?? ", ");

        if (includeDays && (ts.Days > 0))
        {
            b.Append($"{ts.Days} Day");
            if (ts.Days > 1)
            {
                b.Append('s');
            }
        }

        int h = ts.Hours;
        // Without days, the days fold into hours: 1 day and 3 hours gives 27 Hours.
        if (!includeDays)
        {
            h += ts.Days * 24;
        }

        if (h > 0)
        {
            Space();
            b.Append($"{h} Hour");
            if (h > 1)
            {
                b.Append('s');
            }
        }

        if (ts.Minutes > 0)
        {
            Space();
            b.Append($"{ts.Minutes} Minute");
            if (ts.Minutes > 1)
            {
                b.Append('s');
            }
        }

        if ((ts.Seconds > 0) || (includeMilliseconds && ts.Milliseconds > 0))
        {
            Space();

            // Whole seconds are left out when zero, so 500 ms reads ".500 Seconds" with no leading
            // zero.
            if (ts.Seconds > 0)
            {
                b.Append(ts.Seconds);
            }

            if (includeMilliseconds && ts.Milliseconds > 0)
            {
                b.AppendFormat(".{0:000}", ts.Milliseconds);
            }

            b.AppendFormat(" Second");
            // The plural also depends on milliseconds, so 0.5 s and 1.001 s read "Seconds".
            if ((ts.Seconds > 1) || (includeMilliseconds && (ts.Milliseconds > 0)))
            {
                b.Append('s');
            }
        }

        string? result = b.Length > 0 ? b.ToString() : null;

        if ((result is not null) && lowercase)
        {
            result = result.ToLower();
        }

        return result ?? valueForZero ?? Constants.NA;
    }
}
