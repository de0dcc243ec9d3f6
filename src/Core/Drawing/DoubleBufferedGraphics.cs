/*
 * Redirects drawing for one rectangle into an off-screen bitmap and copies the bitmap onto the
 * target Graphics on disposal, optionally clipping to that rectangle. Callers draw through
 * Graphics, which is the buffer while buffering and the original surface otherwise. An invalid
 * rectangle turns off both buffering and clipping, leaving Graphics as the original.
 */
using System.Drawing.Drawing2D;

using Core.Extensions;
using Core.Patterns;

namespace Core.Drawing;

public class DoubleBufferedGraphics : DisposableObject
{
    public DoubleBufferedGraphics(Graphics graphics, Rectangle rectangle, bool doubleBuffer = true, bool useClipper = true)
    {
        OriginalGraphics = graphics;

        if (rectangle.IsValid())
        {
            Rectangle = rectangle;

            if (doubleBuffer)
            {
                Image = new Bitmap(rectangle.Width, rectangle.Height, graphics);

                BufferedGraphics = Graphics.FromImage(Image);
                // Shifts coordinates so callers keep drawing in the target's space: for a
                // rectangle at (10,20) sized 100x50, the point (10,20) lands on bitmap pixel
                // (0,0).
                BufferedGraphics.TranslateTransform(-rectangle.Left, -rectangle.Top);
                BufferedGraphics.SmoothingMode = graphics.SmoothingMode;
                BufferedGraphics.CompositingQuality = graphics.CompositingQuality;
                BufferedGraphics.TextRenderingHint = graphics.TextRenderingHint;
            }

            if (useClipper)
            {
                // Created after the buffer so that Graphics already returns the bitmap's Graphics
                // and the clip is set there rather than on the original surface.
                Clipper = new Clipper(Graphics, rectangle, CombineMode.Intersect);
            }
        }
    }

    public Graphics? BufferedGraphics { get; private set; }
    public Clipper? Clipper { get; private set; }
    public Graphics Graphics => BufferedGraphics ?? OriginalGraphics;
    public Image? Image { get; private set; }
    public bool IsBuffered => BufferedGraphics is not null;
    protected override void OnDisposing()
    {
        // Disposed first because the Clipper may hold the buffered Graphics, which is disposed
        // below, and it must restore the clip before that happens.
        Clipper?.Dispose();

        if (IsBuffered)
        {
            // Drawn at the rectangle's top-left without scaling, so the bitmap covers exactly the
            // area the callers drew into.
            OriginalGraphics.DrawImageUnscaled(Image!, Rectangle);

            BufferedGraphics!.Dispose();
            Image!.Dispose();
        }

        BufferedGraphics = null;
        Clipper = null;
        Image = null;
        OriginalGraphics = null!;
        Rectangle = Rectangle.Empty;
    }
    public Graphics OriginalGraphics { get; private set; } = null!;
    public Rectangle Rectangle { get; private set; }
}
