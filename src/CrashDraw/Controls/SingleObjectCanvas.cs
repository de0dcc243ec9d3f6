/*
 * Shows one drawing object, unscaled, in the middle of the canvas, repaints when a different
 * object is assigned, and can copy that object's image to the clipboard.
 */
using System.ComponentModel;
using System.Drawing;
using Core.Extensions;
using CrashDraw.DrawingObjects;

namespace CrashDraw.Controls;

public class SingleObjectCanvas : CanvasBase
{
    public void CopyToClipboard()
    {
        Object?.UseImage(image =>
        {
            Core.ClipboardManager.Copy(image);
        }, false);
    }

    private DrawingObject _object = null;
    [Browsable(false)]
    [ReadOnly(true)]
    public DrawingObject Object
    {
        get => _object;
        set
        {
            // Refresh is called only when SetValue reports a change.
            if (Core.Utility.SetValue(ref _object, value))
            {
                Refresh();
            }
        }
    }

    protected override void Render(Graphics g)
    {
        // With no object assigned, nothing is drawn.
        if (Object is null)
        {
            return;
        }

        Size objSize = Object.Size;
        // The top-left corner is offset by half the object's size so that the object is centred.
        Point location = new Point(ClientRectangle.CenterX() - objSize.HalfWidth(),
            ClientRectangle.CenterY() - objSize.HalfHeight());
        Object.UseImage(image =>
        {
            g.DrawImageUnscaled(image, location);
        }, false);
    }
}
