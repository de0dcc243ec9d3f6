using Core.Drawing;
using Core.Extensions;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Core.DragDrop
{
	/// <summary>Object drag drop using the keyboard.</summary>
	public class KeyboardDragDrop : OperationBase
    {
		public KeyboardDragDrop(Control container, Rectangle area, Image? image = null)
			: base(container, new(area.Location))
		{
			Area = area;
			Image = image;
			container.KeyUp += OnKeyUp;
		}

		/// <summary>Rectangle area of the drag drop.</summary>
		public Rectangle Area { get; private set; }

		/// <summary>Image displayed of the drag drop.</summary>
		public Image? Image { get; private set; }

		/// <summary>
		/// Determines whether <paramref name="keyData"/> is a drag-drop arrow key.
		/// </summary>
		/// <param name="keyData">Key to test.</param>
		public static bool IsArrowKey(Keys keyData)
        {
            bool result = false;

            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    result = true;
                    break;
            }

            return result;
        }

        public override Location Offset =>
		   new(Area.X - StartingPoint.X, Area.Y - StartingPoint.Y);

		protected override void OnDisposing()
		{
			// The KeyUp handler is detached first, and then the base removes KeyDown.
			Container.KeyUp -= OnKeyUp;
			base.OnDisposing();
		}

		/// <summary>Handles the <see cref="Control.KeyDown"/> event of the container.</summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters.</param>
		protected override void OnKeyDown(object sender, KeyEventArgs e)
		{
			int offsetX = 0, offsetY = 0;

			// KeyData includes modifier keys, so Shift or Ctrl plus an arrow does not move the
			// area.
			switch (e.KeyData)
			{
				case Keys.Up:
					// Movement stops at the container edges, so the area never leaves the client
					// bounds by keyboard.
					if (Area.Top > 0)
					    offsetY = -1;
					break;

				case Keys.Left:
					if (Area.Left > 0)
					    offsetX = -1;
					break;

				case Keys.Down:
					if (Area.Bottom < Container.Height)
					    offsetY = 1;
					break;

				case Keys.Right:
					if (Area.Right < Container.Width)
					    offsetX = 1;
					break;
			}

			if (offsetX != 0 || offsetY != 0)
			{
				var rArea = Area;
				rArea.Offset(offsetX, offsetY);
                Area = rArea;
				Container.Refresh();
			}

			// The base handler still runs, so Enter and Escape end the operation after any move.
			base.OnKeyDown(sender, e);
		}

        /// <summary>Handles the <see cref="Control.KeyUp"/> event of the container.</summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void OnKeyUp(object sender, KeyEventArgs e)
		{
			// Releasing any key, an arrow included, commits and ends the operation. Each drag
			// therefore moves at most one step per key press.
			Cancel = false;
			Dispose();
		}
    }
}
