using System.Windows.Forms;
using System.Drawing;

namespace PbView
{
	/// <summary>
	/// A panel lighter than the standard Windows background color
	/// </summary>
	public class PbLightPanel : Panel
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PbLightPanel()
		{
		}

		/// <summary>
		/// Changes the panel's background color when it is created
		/// </summary>
		protected override void OnCreateControl()
		{
			// Base setup runs first so the colour set below is not overwritten.
			base.OnCreateControl();

			// Blends each channel two thirds system colour, one third white; Control 240,240,240
			// gives (480+255)/3 = 245.
			this.BackColor = Color.FromArgb((2 * SystemColors.Control.R + 255) / 3,
				(2 * SystemColors.Control.G + 255) / 3, (2 * SystemColors.Control.B + 255) / 3);
		}
	}
}
