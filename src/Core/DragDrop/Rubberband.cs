/*
 * Draws a dotted selection rectangle over the container as the mouse moves, spanning from
 * StartingPoint to the cursor. Each move first repaints the previous rectangle's area from
 * Screenshot, then draws the new one into a double-buffered surface over the client area.
 */
using Core.Drawing;
using Core.Extensions;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;


namespace Core.DragDrop
{
    /// <summary>Rubberband implementation for rectangle selection.</summary>
    public class Rubberband : MouseOperation
    {
        public Rubberband(Control control, Location mouseLocation, Action<MouseOperation, Location>? hotTracking = null)
            : base(control, mouseLocation, hotTracking)
        { }

		/// <summary>Working bounds for the operation.</summary>
		public Rectangle LastRectangle { get; private set; }

		/// <summary>
		/// Rubberband has no single offset; callers read LastRectangle instead.
		/// </summary>
		public override Location Offset => throw new NotSupportedException();

		/// <summary>Handles the <see cref="Control.MouseMove"/> event of the container.</summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters.</param>
		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			var rOld = LastRectangle;

			// FromLTRB gives a negative width or height when dragging up or left, e.g. start
			// (50,50) to cursor (20,80) gives width -30.
			LastRectangle = Rectangle.FromLTRB(StartingPoint.X, StartingPoint.Y, e.X, e.Y).Normalize();

			using (var dc = Container.CreateGraphics())
			using (DoubleBufferedGraphics gBuffered = new(dc, Container.ClientRectangle))
			{
				if (!rOld.IsEmpty)
				{
                    // DrawRectangle also paints the right and bottom edge pixels, so the restored
                    // area is grown by one pixel on each side.
                    rOld.Inflate(1,1);
					gBuffered.Graphics.DrawImage(Screenshot, rOld, rOld, GraphicsUnit.Pixel);
				}

				// Draw our rectangle
				if (LastRectangle.IsValid())
				{
					using Pen p = new(Color.Black);

					p.DashStyle = DashStyle.Dot;
					gBuffered.Graphics.DrawRectangle(p, LastRectangle);
				}
			}
		}
    }
}
