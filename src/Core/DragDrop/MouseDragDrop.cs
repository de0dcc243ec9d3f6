using Core.Drawing;

namespace Core.DragDrop;

/// <summary>
/// Drags an image over a background with the mouse. The operation owns both images. Offset is
/// how far the mouse moved from where the drag began.
/// </summary>
public class MouseDragDrop : MouseOperation
{
    public MouseDragDrop(Control control, Location mouseLocation, Rectangle area, Image image, Action<MouseOperation, Location>? hotTracking, Bitmap background)
        : base(control, mouseLocation, hotTracking)
    {
        Area = area;
        Image = image;
        Background = background;
        MouseLocation = mouseLocation;
    }

    public Rectangle Area { get; }

    private Bitmap Background { get; }

    public Image Image { get; }

    private Location MouseLocation { get; set; }

    public override Location Offset => new(MouseLocation.X - StartingPoint.X, MouseLocation.Y - StartingPoint.Y);

    protected override void OnDisposing()
    {
        base.OnDisposing();
        Image.Dispose();
        Background.Dispose();
    }

    protected override void OnMouseMove(object sender, MouseEventArgs e)
    {
        MouseLocation = new Location(e.Location);
        var area = Area;
        area.Offset(Offset.ToPoint());

        using var dc = Container.CreateGraphics();
        using DoubleBufferedGraphics buffered = new(dc, Container.ClientRectangle);
        buffered.Graphics.DrawImageUnscaled(Background, 0, 0);
        buffered.Graphics.DrawImageUnscaled(Image, area.Location);
    }
}
