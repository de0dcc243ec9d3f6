using System.Drawing;

namespace Core.Controls
{
    /// <summary>Class for rendering default results on screen.</summary>
    public class SmallLabel: FancyLabelBase
	{
		/// <summary>
		/// Black text on light gray, with the final flag set false, unlike LargeLabel.
		/// </summary>
		public SmallLabel()
			: base(Color.Black, Color.LightGray, Color.DarkGray, false)
		{ }
    }
}
