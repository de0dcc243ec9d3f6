namespace Core.Extensions;

public static class FontExtension
{
    /// <summary>
    /// A new font of the same family and style whose size lets text just fill r, larger or smaller
    /// than font. The caller disposes it.
    /// </summary>
    public static Font SizeToFit(this Font font, string text, StringFormat format, Graphics g, Rectangle r)
    {
        var measured = g.MeasureString(text, font, PointF.Empty, format);
        var ratio = Math.Min(r.Width / measured.Width, r.Height / measured.Height);
        return new Font(font.FontFamily, Math.Max(1f, font.Size * ratio), font.Style, font.Unit);
    }
}
