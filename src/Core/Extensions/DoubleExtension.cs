/*
 * Tolerance-based comparison, rounding and formatting helpers for doubles, all driven by one
 * shared, settable tolerance.
 */
using System;

namespace Core.Extensions
{
  public static class DoubleExtension
  {
    /// <summary>
    /// This value is global to every caller; AreClose, IsZero and ToStringEx all read it.
    /// </summary>
    public static Double AllowableDifference
    {
      get;
      set;
    } = 0.00000000001;

    /// <summary>
    /// Finite values match when their gap is strictly below the tolerance, e.g. 1.0 and 1.0+1e-12.
    /// Two infinities match whatever their signs and two NaNs match, while mixed cases never do.
    /// </summary>
    public static Boolean AreClose(this Double d1, Double d2)
    {
      Boolean result = false;
      if (d1.IsValid() && d2.IsValid())
      {
        result = (Math.Abs(d1 - d2) < AllowableDifference);
      }
      else if (Double.IsInfinity(d1) && Double.IsInfinity(d2))
      {
        result = true;
      }
      else if (Double.IsNaN(d1) && Double.IsNaN(d2))
      {
        result = true;
      }

      return result;
    }
    public static Double Half(this Double d)
    {
      return d * 0.5;
    }

    public static Boolean IsValid(this Double d)
    {
      return !Double.IsNaN(d) && !Double.IsInfinity(d);
    }

    public static Boolean IsZero(this Double d)
    {
      return d.AreClose(0);
    }

    public static Double RoundEx(this Double d)
    {
      return Math.Round(d, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Rounds a double and converts it into an integer of the specified type
    /// </summary>
    public static T RoundToInteger<T>(this Double d, T defaultValue = default)
    {
      try
      {
        // Any conversion failure, such as 1e20 to Int32, yields defaultValue.
        return (T)Convert.ChangeType(d.RoundEx(), typeof(T));
      }
      catch
      {
        return defaultValue;
      }
    }

    public static String? ToStringEx(this Double d, UInt32 maxDecimalPlaces, Boolean formatWithSeparators = false)
    {
      if (!d.IsValid())
      {
        return null;
      }

      if (maxDecimalPlaces == 0)
      {
        d = d.RoundEx();
      }

      // Digits are capped at 32. Values within tolerance of zero print as "0". The separator form
      // pads to exactly that many decimals, while the plain form drops trailing zeros.
      maxDecimalPlaces = Math.Min(maxDecimalPlaces, 32);

      if (!d.IsZero())
      {
        return formatWithSeparators ? String.Format("{0:n" + maxDecimalPlaces + "}", d) : d.ToString("0."+ new string('#', (Int32)maxDecimalPlaces));
      }
      return "0";
    }
  }
}
