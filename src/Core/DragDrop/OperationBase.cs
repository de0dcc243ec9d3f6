using Core.Extensions;
using Core.Patterns;
using System.Windows.Forms;
using Core.Drawing;


namespace Core.DragDrop
{
	/// <summary>Base operation for any drag drop implementation.</summary>
	public abstract class OperationBase : Patterns.DisposableObject
	{
		/// <summary>Gets or sets a value for whether to cancel the operation when disposing.</summary>
		public bool Cancel { get; set; } = true;

		protected OperationBase(Control container, Drawing.Location startingPoint)
		{
			Container = container;
			StartingPoint = startingPoint;
			// The handler is attached here and detached in OnDisposing, so every operation must be
			// disposed to release the container.
			container.KeyDown += OnKeyDown;
		}

		/// <summary>
		/// Control that contains the drag operation.
		/// </summary>
		protected Control Container { get; }

		protected override void OnDisposing()
		{
			Container.KeyDown -= OnKeyDown;
		}

		/// <summary>
		/// Handles the <see cref="Control.KeyDown"/> event of the container.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters.</param>
		protected virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Enter commits by clearing Cancel before disposing; Escape sets it explicitly so
				// that an earlier commit cannot leak through.
				case Keys.Enter:
					Cancel = false;
					Dispose();
					break;

				case Keys.Escape:
					Cancel = true;
					Dispose();
					break;
			}
		}

		/// <summary>
		/// Gets the starting point of the operation.
		/// </summary>
		public Drawing.Location StartingPoint { get; protected set; }

		/// <summary>
		/// Gets the offset from the current mouse drag location.
		/// </summary>
		public abstract Drawing.Location Offset { get; }
	}
}
