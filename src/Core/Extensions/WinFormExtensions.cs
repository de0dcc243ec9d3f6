/*
 * Captures a control's client area, or part of it, into a new bitmap and can copy that image to
 * the clipboard. Screenshot and ScreenshotRemove both pass through the private overload, which can
 * pre-fill a transparent background and hatch over one rectangle to hide it.
 */
using System.Drawing.Drawing2D;


namespace Core.Extensions;

public static class WinFormExtensions
{
    public static bool CopyToClipboard(this Control c, Rectangle? area = null, Color? transparentBackColor = null)
    {
        using Bitmap? b = c.Screenshot(area, transparentBackColor);
        // The bitmap is disposed when the method returns, after ClipboardManager.Copy has run.
        return ClipboardManager.Copy(b);
    }

    private static Bitmap? Screenshot(this Control c, Rectangle? captureArea, Rectangle? removeArea, Color? transparentBackColor)
    {
        Bitmap? bmp = null;

        // An invalid area yields null instead of a bitmap.
        Rectangle r = captureArea ?? c.ClientRectangle;
        if (r.IsValid())
        {
            bmp = new Bitmap(r.Width, r.Height);

            // The fill happens before DrawToBitmap, so the chosen color shows wherever the control
            // leaves pixels transparent.
            if (c.BackColor.IsSame(Color.Transparent) && transparentBackColor.HasValue)
            {   // Set the 'transparent' areas to the desired color
                using Graphics g = Graphics.FromImage(bmp);
                g.Clear(transparentBackColor.Value);
            }

            c.DrawToBitmap(bmp, r);

            if (removeArea.HasValue && removeArea.Value.IsValid())
            {
                using HatchBrush b = new(HatchStyle.Percent50, Color.Black, Color.LightGray);
                using Graphics g = Graphics.FromImage(bmp);
                // removeArea is in bitmap coordinates and is covered with a 50% black and light
                // gray hatch.
                g.FillRectangle(b, removeArea.Value);
            }
        }
        return bmp;
    }

    public static Bitmap? Screenshot(this Control c, Rectangle? area = null, Color? transparentBackColor = null) => c.Screenshot(area, null, transparentBackColor);

    public static Bitmap? ScreenshotRemove(this Control c, Rectangle remove, Color? transparentBackColor = null) => c.Screenshot(null, remove, transparentBackColor);
}
