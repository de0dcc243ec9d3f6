using Core.Drawing;
using Microsoft.Win32;
using System.Drawing;

namespace Core.Controls
{
	/// <summary>Large label that has an initial status with a fancy paint procedure.</summary>
	public class LargeLabel
		: FancyLabelBase
	{
        /// <summary>LargeLabel constructor.</summary>
        public LargeLabel()
            : base(Color.White, Color.FromArgb(89, 135, 214), Color.FromArgb(4, 57, 148), true)
        { }
    }
}
