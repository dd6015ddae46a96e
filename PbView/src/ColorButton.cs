using System.Windows.Forms;
using System.Drawing;

namespace PbView
{
	public class ColorButton : Button
	{
		private Color selectedColor = Color.Black;				// Color to be displayed in the button

		/// <summary>
		/// Color to be displayed in the button
		/// </summary>
		public Color SelectedColor
		{
			get
			{
				return selectedColor;
			}

			set
			{
				selectedColor = value;
				// Refresh repaints at once, so the swatch shows the new colour straight away.
				this.Refresh();
			}
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint (pevent);

			// Draw a flat rectangle in Selected color
			Rectangle rect = this.ClientRectangle;
			// Shrinks 4 pixels on each side, then 2 more on the right and bottom; a 75x23 button
			// gives a 65x13 swatch at (4,4).
			rect.Inflate(-4, -4);
			rect.Width -= 2;
			rect.Height -= 2;
			
			using (Brush brush = new SolidBrush(selectedColor))
			{
				pevent.Graphics.FillRectangle(brush, rect);
			}
		}
	}
}
