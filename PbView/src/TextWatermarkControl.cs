/*
 * Edits a text watermark's settings through form fields and reports edits through
 * WatermarkChanged. The Watermark getter builds a new PbTextWatermark from the current field
 * values, and the setter loads one back into the fields with fireEvents off, so loading raises no
 * change events. Each color is split into an opaque color on a ColorButton plus a transparency
 * percentage, and the font is kept as a FontConverter string in buttonFont.Tag and shown in
 * readable form in textBoxFont. Text and numeric fields report when they lose focus, while the
 * combo boxes, checkbox, name field and dialogs report as soon as they change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PbView
{
	public partial class TextWatermarkControl : UserControl
	{
		/// <summary>
		/// False while the Watermark setter fills the fields, so FireWatermarkChanged stays silent.
		/// </summary>
		private bool fireEvents = true;

		#region Events

		public delegate void WatermarkChangedDelegate(EventArgs e);
		public event WatermarkChangedDelegate WatermarkChanged;
		internal void FireWatermarkChanged()
		{
			if (!fireEvents)
				return;
			if (WatermarkChanged != null)
				WatermarkChanged(new EventArgs());
		}

		#endregion

		public TextWatermarkControl()
		{
			InitializeComponent();
			// Index 1 is the middle of the three alignment entries; the getter casts the index
			// straight to PbWatermark.Alignment, so item order must match that enum.
			comboBoxHAlign.SelectedIndex = 1;
			comboBoxVAlign.SelectedIndex = 1;
		}

		public PbPrint.PbTextWatermark Watermark
		{
			get
			{
				PbPrint.PbTextWatermark ret = new PbView.PbPrint.PbTextWatermark();
				ret.Angle = (float)numericUpDownAngle.Value;
				ret.FillColor = colorButtonFill.SelectedColor;
				// Transparency percent becomes alpha: 0% gives 255, 100% gives 0, and 40% gives
				// 60*255/100 = 153.
				ret.FillColor = Color.FromArgb((int)((100 - numericUpDownFillTransp.Value) * 255 / 100), ret.FillColor);
				ret.Font = (string)buttonFont.Tag;
				ret.HorizontalAlignment = (PbView.PbPrint.PbWatermark.Alignment)comboBoxHAlign.SelectedIndex;
				ret.Name = textBoxName.Text;
				ret.Offset =
					new PointF((float)numericUpDownHOffset.Value, (float)(int)numericUpDownVOffset.Value);
				ret.OutlineColor = colorButtonText.SelectedColor;
				ret.OutlineColor = Color.FromArgb((int)((100 - numericUpDownTextTransp.Value) * 255 / 100), ret.OutlineColor);
				ret.OutlineThickness = (float)numericUpDownThick.Value;
				ret.PatternFill = checkBoxPattern.Checked;
				ret.Text = textBoxText.Text;
				ret.VerticalAlignment =  (PbView.PbPrint.PbWatermark.Alignment)comboBoxVAlign.SelectedIndex;
				return ret;
			}
			set
			{
				fireEvents = false;
				numericUpDownAngle.Value = (decimal)value.Angle;
				// Alpha is removed so the button shows an opaque color, and it goes to the
				// transparency field instead: A=153 gives 100 - 153/2.55 = 40.
				colorButtonFill.SelectedColor = Color.FromArgb((int)value.FillColor.R, (int)value.FillColor.G, (int)value.FillColor.B);
				numericUpDownFillTransp.Value = (decimal)100 - ((decimal)((double)value.FillColor.A / (double)2.55));
				buttonFont.Tag = value.Font;
				// value.Font must be a string that FontConverter can parse, or Font2Text fails.
				Font2Text(value.Font);
				comboBoxHAlign.SelectedIndex = (int)value.HorizontalAlignment;
				textBoxName.Text = value.Name;
				numericUpDownHOffset.Value = (decimal)value.Offset.X;
				numericUpDownVOffset.Value = (decimal)value.Offset.Y;
				colorButtonText.SelectedColor = Color.FromArgb((int)value.OutlineColor.R, (int)value.OutlineColor.G, (int)value.OutlineColor.B);
				numericUpDownTextTransp.Value = (decimal)100 - ((decimal)((double)value.OutlineColor.A / (double)2.55));
				numericUpDownThick.Value = (decimal)value.OutlineThickness;
				checkBoxPattern.Checked = value.PatternFill;
				textBoxText.Text = value.Text;
				comboBoxVAlign.SelectedIndex = (int)value.VerticalAlignment;
				fireEvents = true;
			}
		}

		private void comboBoxHAlign_SelectedIndexChanged(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void comboBoxVAlign_SelectedIndexChanged(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void checkBoxPattern_CheckedChanged(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		/// <summary>
		/// Shows name, size and any Bold or Italic joined by semicolons, for example
		/// "Arial;12;Bold".
		/// </summary>
		private void Font2Text(string sc)
		{
			FontConverter c = new FontConverter();
			using (Font f = (Font)c.ConvertFromString(sc))
			{
				string sample = f.Name + ";" + f.Size.ToString();
				if (f.Bold)
					sample += ";Bold";
				if (f.Italic)
					sample += ";Italic";
				textBoxFont.Text = sample;
			}
		}

		private void buttonFont_Click(object sender, EventArgs e)
		{
			using(FontDialog fdialog = new FontDialog())
			{
				FontConverter c = new FontConverter();
				// A null Tag means no font has been chosen yet, so the dialog opens with its own
				// default font.
				using (Font fInit = buttonFont.Tag != null ? (Font)c.ConvertFromString(((string)buttonFont.Tag)) : null)
				{
					if (buttonFont.Tag != null)
						fdialog.Font = fInit;
					fdialog.FontMustExist = true;
					fdialog.AllowVectorFonts = false;
					fdialog.ShowEffects = false;
					if (fdialog.ShowDialog() == DialogResult.OK)
					{
						// Stored in the same converter-string form that the Watermark getter and
						// Font2Text read from Tag.
						buttonFont.Tag = (string)c.ConvertToString(fdialog.Font);
						Font2Text((string)buttonFont.Tag);
						FireWatermarkChanged();
						fdialog.Font.Dispose();
					}
				}
			}
		}

		private void colorButtonText_Click(object sender, EventArgs e)
		{
			using (ColorDialog cdialog = new ColorDialog())
			{
				// The dialog starts at the current color; only OK updates the button and raises
				// the event.
				cdialog.Color = colorButtonText.SelectedColor;
				cdialog.AllowFullOpen = true;
				cdialog.AnyColor = true;
				cdialog.FullOpen = true;
				if (cdialog.ShowDialog() == DialogResult.OK)
				{
					colorButtonText.SelectedColor = cdialog.Color;
					FireWatermarkChanged();
				}
			}
		}

		private void colorButtonFill_Click(object sender, EventArgs e)
		{
			using (ColorDialog cdialog = new ColorDialog())
			{
				cdialog.Color = colorButtonFill.SelectedColor;
				cdialog.AllowFullOpen = true;
				cdialog.AnyColor = true;
				cdialog.FullOpen = true;
				if (cdialog.ShowDialog() == DialogResult.OK)
				{
					colorButtonFill.SelectedColor = cdialog.Color;
					FireWatermarkChanged();
				}
			}
		}

		/// <summary>
		/// Text and numeric fields report when they lose focus rather than on each keystroke.
		/// </summary>
		private void textBoxName_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void textBoxText_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void numericUpDownHOffset_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void numericUpDownAngle_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void numericUpDownVOffset_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void numericUpDownTextTransp_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void numericUpDownThick_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void numericUpDownFillTransp_Leave(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		/// <summary>
		/// The name field also reports on every text change, so editing it and then leaving it
		/// raises the event more than once.
		/// </summary>
		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		private void label3_Click(object sender, EventArgs e)
		{
		}

	}
}
