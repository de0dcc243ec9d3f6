/*
 * Both OnPaint and Refresh route into RenderInternal, which clears a double-buffered surface to
 * BackColor and, in run mode, calls the virtual Render that subclasses override. Refresh draws at
 * once, rather than invalidating.
 */
using System.Drawing;
using System.Windows.Forms;
using Core;

namespace CrashDraw.Controls
{
  public class CanvasBase : UserControl
  {
    public CanvasBase() {
      if (Constants.IsRunMode) {
        this.BackColor = Color.White;
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.StandardDoubleClick | ControlStyles.StandardClick | ControlStyles.ResizeRedraw | ControlStyles.Opaque | ControlStyles.UserPaint, true);
      }
    }

    protected sealed override void OnPaint(PaintEventArgs e) => this.RenderInternal(e.Graphics);

    public sealed override void Refresh() => this.RenderInternal(null);

    protected virtual void Render(Graphics g) {
    }

    private void RenderInternal(Graphics g) {
      Graphics graphics = g ?? this.CreateGraphics();
      using (var db = new Core.Drawing.DoubleBufferedGraphics(graphics, this.ClientRectangle, true, true)) {
        db.Graphics.Clear(this.BackColor);
        if (Constants.IsRunMode) {
          this.Render(db.Graphics);
        }
      }
      // Only a Graphics created here by CreateGraphics is disposed. The one from PaintEventArgs
      // belongs to the caller.
      if (g == null) {
        graphics.Dispose();
      }
    }
  }
}
