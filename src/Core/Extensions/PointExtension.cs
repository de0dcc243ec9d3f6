/*
 * Converts between integer and float points, checks that both coordinates are positive, and builds
 * rectangles centred on a point, with the integer version working through the float one.
 */
using System.Drawing;

namespace Core.Extensions;
public static class PointExtension
{
    public static PointF Convert(this Point p) => new(p.X, p.Y);
    /// <summary>
    /// Rounds each coordinate to the nearest integer.
    /// </summary>
    public static Point Convert(this PointF p) => Point.Round(p);

    public static bool IsValid(this Point p) => p.X > 0 && p.Y > 0;
    public static bool IsValid(this PointF p) => p.X > 0 && p.Y > 0;

    public static Rectangle GetRectangleCenteredAt(this Point p, Size size) =>
        p.Convert().GetRectangleCenteredAt(size.Convert()).Convert();
    public static RectangleF GetRectangleCenteredAt(this PointF p, SizeF size) =>
        new(p.X - size.HalfWidth(), p.Y - size.HalfHeight(), size.Width, size.Height);
}
