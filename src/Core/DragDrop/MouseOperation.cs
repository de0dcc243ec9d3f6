using Core.Drawing;
using Core.Extensions;

namespace Core.DragDrop;

/// <summary>
/// An operation that follows the mouse over its container and ends, committed, when the button is
/// released; Enter and Escape end it too.
/// </summary>
public abstract class MouseOperation : OperationBase
{
    protected MouseOperation(Control control, Location mouseLocation, Action<MouseOperation, Location>? hotTracking = null)
        : base(control, mouseLocation)
    {
        HotTracking = hotTracking;
        // Taken before anything is drawn, so the operation can restore what it draws over.
        Screenshot = control.Screenshot()!;
        control.MouseMove += OnMouseMoveInternal;
        control.MouseUp += OnMouseUp;
    }

    private Action<MouseOperation, Location>? HotTracking { get; }

    /// <summary>
    /// The container as it was when the operation began.
    /// </summary>
    public Image Screenshot { get; }

    protected override void OnDisposing()
    {
        Container.MouseMove -= OnMouseMoveInternal;
        Container.MouseUp -= OnMouseUp;
        Screenshot?.Dispose();
        base.OnDisposing();
    }

    protected virtual void OnMouseMove(object sender, MouseEventArgs e) { }

    private void OnMouseMoveInternal(object sender, MouseEventArgs e)
    {
        OnMouseMove(sender, e);
        HotTracking?.Invoke(this, new Location(e.Location));
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        Cancel = false;
        Dispose();
    }
}
