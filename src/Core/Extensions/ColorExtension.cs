/*
 * Compares two colors channel by channel, so colors built in different ways but with equal ARGB
 * values match.
 */
using System;
using System.Drawing;

namespace Core.Extensions
{
  public static class ColorExtension
  {
    public static Boolean IsSame(this Color color1, Color color2)
    {
      return color1.A == color2.A && color1.B == color2.B && color1.G == color2.G && color1.R == color2.R;
    }
  }
}
