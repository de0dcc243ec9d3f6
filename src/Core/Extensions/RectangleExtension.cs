namespace Core.Extensions;

public static class RectangleExtension
{
    /// <summary>
    /// The same size with its centre at p.
    /// </summary>
    public static Rectangle CenterAt(this Rectangle r, Point p) => new(p.X - r.HalfWidth(), p.Y - r.HalfHeight(), r.Width, r.Height);

    public static int CenterX(this Rectangle r) => r.Left + r.HalfWidth();
    public static int CenterY(this Rectangle r) => r.Top + r.HalfHeight();

    /// <summary>
    /// Rounds each value to the nearest whole value.
    /// </summary>
    public static Rectangle Convert(this RectangleF r) => Rectangle.Round(r);

    public static int HalfHeight(this Rectangle r) => r.Height.Half();
    public static int HalfWidth(this Rectangle r) => r.Width.Half();

    /// <summary>
    /// Only a rectangle with a positive width and height is valid; its position does not count.
    /// </summary>
    public static bool IsValid(this Rectangle r) => r.Width > 0 && r.Height > 0;

    /// <summary>
    /// Turns a negative width or height around, so a rectangle dragged up or left covers the same
    /// area with a positive size.
    /// </summary>
    public static Rectangle Normalize(this Rectangle r) =>
        Rectangle.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
}
