namespace Core.Extensions;

public static class SizeExtension
{
    public static SizeF Convert(this Size s) => s;
    /// <summary>
    /// Rounds each dimension to the nearest whole value, like PointF.Convert.
    /// </summary>
    public static Size Convert(this SizeF s) => Size.Round(s);

    public static int HalfHeight(this Size s) => s.Height.Half();
    public static int HalfWidth(this Size s) => s.Width.Half();
    public static float HalfHeight(this SizeF s) => s.Height * 0.5f;
    public static float HalfWidth(this SizeF s) => s.Width * 0.5f;

    /// <summary>
    /// The largest size with the same proportions that fits inside max: 400x300 in 200x200 gives
    /// 200x150.
    /// </summary>
    public static Size Scale(this Size s, Size max)
    {
        var ratio = Math.Min((double)max.Width / s.Width, (double)max.Height / s.Height);
        return new Size(Math.Max(1, (int)(s.Width * ratio)), Math.Max(1, (int)(s.Height * ratio)));
    }

    /// <summary>
    /// 50 halves both dimensions; 200 doubles them.
    /// </summary>
    public static Size ScalePercentage(this Size s, uint percentage) =>
        new((int)(s.Width * percentage / 100), (int)(s.Height * percentage / 100));
}
