/*
 * Edits one image watermark in a fixed-layout panel: the constructor places label-and-control rows
 * 28 pixels apart and wires each control to Changed, which raises WatermarkChanged unless
 * fireEvents is off. The Watermark setter fills the controls with events switched off, and the
 * getter builds a new PbImageWatermark from whatever the controls hold at that moment. Text boxes
 * and number fields report on Leave rather than on every keystroke, so a listener sees one change
 * per edit. The picture is loaded from the path in the text box, or, when that file is absent,
 * taken from the watermark last set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PbView
{
	/// <summary>
	/// Editor of one image watermark, the counterpart of TextWatermarkControl: name, picture file,
	/// size by scale factor or by width and height (mm), transparency, alignment and offset (mm).
	/// </summary>
	public class ImageWatermarkControl : UserControl
	{
		/// <summary>
		/// Cleared by the Watermark setter so that filling the controls does not raise
		/// WatermarkChanged once per control.
		/// </summary>
		private bool fireEvents = true;
		/// <summary>
		/// Picture of the watermark last passed to the setter; the getter hands it back when the
		/// path box names no existing file.
		/// </summary>
		private Image image;

		public delegate void WatermarkChangedDelegate(EventArgs e);
		public event WatermarkChangedDelegate WatermarkChanged;

		/// <summary>
		/// Raised for each user edit and after a file is picked; nothing is raised while fireEvents
		/// is false.
		/// </summary>
		internal void FireWatermarkChanged()
		{
			if (!fireEvents)
				return;
			if (WatermarkChanged != null)
				WatermarkChanged(new EventArgs());
		}

		private TextBox textBoxName = new TextBox();
		private TextBox textBoxPath = new TextBox();
		private Button buttonPath = new Button();
		private RadioButton radioButtonScale = new RadioButton();
		private RadioButton radioButtonSize = new RadioButton();
		private NumericUpDown numericUpDownScale = new NumericUpDown();
		private NumericUpDown numericUpDownWidth = new NumericUpDown();
		private NumericUpDown numericUpDownHeight = new NumericUpDown();
		private NumericUpDown numericUpDownTransp = new NumericUpDown();
		private ComboBox comboBoxHAlign = new ComboBox();
		private ComboBox comboBoxVAlign = new ComboBox();
		private NumericUpDown numericUpDownHOffset = new NumericUpDown();
		private NumericUpDown numericUpDownVOffset = new NumericUpDown();

		public ImageWatermarkControl()
		{
			// Running top of the next row; AddRow and the rows built by hand below each advance it
			// by 28, and the final value sets the control's height.
			int y = 8;
			AddRow("Name:", textBoxName, ref y);
			textBoxName.Width = 200;
			AddRow("Image file:", textBoxPath, ref y);
			textBoxPath.Width = 200;
			buttonPath.Text = "...";
			buttonPath.Size = new Size(30, 22);
			// Placed just right of the path box and one pixel higher, so the button lines up with
			// it.
			buttonPath.Location = new Point(textBoxPath.Right + 4, textBoxPath.Top - 1);
			Controls.Add(buttonPath);
			radioButtonScale.Text = "Scale (%):";
			radioButtonScale.Location = new Point(8, y);
			radioButtonScale.Width = 100;
			Controls.Add(radioButtonScale);
			// Scale is in whole percent, 1 to 1000; width, height and offsets below take one
			// decimal.
			SetupNumber(numericUpDownScale, 1, 1000, 0);
			numericUpDownScale.Location = new Point(120, y);
			Controls.Add(numericUpDownScale);
			y += 28;
			radioButtonSize.Text = "Size (mm):";
			radioButtonSize.Location = new Point(8, y);
			radioButtonSize.Width = 100;
			Controls.Add(radioButtonSize);
			SetupNumber(numericUpDownWidth, 1, 1000, 1);
			numericUpDownWidth.Location = new Point(120, y);
			Controls.Add(numericUpDownWidth);
			SetupNumber(numericUpDownHeight, 1, 1000, 1);
			numericUpDownHeight.Location = new Point(200, y);
			Controls.Add(numericUpDownHeight);
			y += 28;
			SetupNumber(numericUpDownTransp, 0, 100, 0);
			AddRow("Transparency (%):", numericUpDownTransp, ref y);
			comboBoxHAlign.Items.AddRange(new object[] { "center", "left", "right" });
			AddRow("Horizontal:", comboBoxHAlign, ref y);
			comboBoxVAlign.Items.AddRange(new object[] { "center", "top", "bottom" });
			AddRow("Vertical:", comboBoxVAlign, ref y);
			SetupNumber(numericUpDownHOffset, -1000, 1000, 1);
			AddRow("Offset X (mm):", numericUpDownHOffset, ref y);
			SetupNumber(numericUpDownVOffset, -1000, 1000, 1);
			AddRow("Offset Y (mm):", numericUpDownVOffset, ref y);
			// DropDownList limits the choice to the listed items, whose positions the getter casts
			// to alignments.
			comboBoxHAlign.DropDownStyle = comboBoxVAlign.DropDownStyle = ComboBoxStyle.DropDownList;
			// Index 1 is "left" and "top" in the lists above, the starting choice before any
			// watermark is set.
			comboBoxHAlign.SelectedIndex = 1;
			comboBoxVAlign.SelectedIndex = 1;
			Size = new Size(320, y + 8);

			textBoxName.TextChanged += new EventHandler(Changed);
			// The path and the number fields report on Leave, so typing fires nothing until focus
			// moves on.
			textBoxPath.Leave += new EventHandler(Changed);
			buttonPath.Click += new EventHandler(buttonPath_Click);
			// Only the scale button is hooked: checking the size button unchecks this one in the
			// same container, which raises this same event.
			radioButtonScale.CheckedChanged += new EventHandler(Changed);
			foreach (NumericUpDown n in new NumericUpDown[] { numericUpDownScale, numericUpDownWidth, numericUpDownHeight, numericUpDownTransp, numericUpDownHOffset, numericUpDownVOffset })
				n.Leave += new EventHandler(Changed);
			comboBoxHAlign.SelectedIndexChanged += new EventHandler(Changed);
			comboBoxVAlign.SelectedIndexChanged += new EventHandler(Changed);
		}

		/// <summary>
		/// Puts the label 3 pixels below y so it sits level with the control's text, puts the
		/// control at x 120, then moves y down one row.
		/// </summary>
		void AddRow(string text, Control c, ref int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(8, y + 3);
			label.Size = new Size(110, 16);
			c.Location = new Point(120, y);
			Controls.Add(label);
			Controls.Add(c);
			y += 28;
		}

		static void SetupNumber(NumericUpDown n, int min, int max, int decimals)
		{
			n.Minimum = min;
			n.Maximum = max;
			n.DecimalPlaces = decimals;
			n.Width = 70;
		}

		void Changed(object sender, EventArgs e)
		{
			FireWatermarkChanged();
		}

		void buttonPath_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff|All files|*.*";
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// Setting Text from code does not raise Leave, so the change is reported here
					// directly.
					textBoxPath.Text = dlg.FileName;
					FireWatermarkChanged();
				}
			}
		}

		/// <summary>
		/// An existing picture file is used by path; otherwise the picture the watermark came with
		/// stays embedded.
		/// </summary>
		public PbPrint.PbImageWatermark Watermark
		{
			// Each read gives a new object. If the file exists but cannot be loaded as an image,
			// the exception is swallowed, Image is not set here, and ImagePath still records the
			// path.
			get
			{
				PbPrint.PbImageWatermark ret = new PbPrint.PbImageWatermark();
				ret.Name = textBoxName.Text;
				if (textBoxPath.Text.Length > 0 && File.Exists(textBoxPath.Text))
				{
					try
					{
						ret.Image = Image.FromFile(textBoxPath.Text, true);
					}
					catch
					{
					}
					ret.ImagePath = textBoxPath.Text;
				}
				else
					ret.Image = image;
				// Size mode follows the size button; any other state, including neither button
				// checked, gives the scale factor.
				ret.ScaleMode = radioButtonSize.Checked ? PbPrint.PbImageWatermark.ImageScaleMode.useWatermarkSize : PbPrint.PbImageWatermark.ImageScaleMode.useScaleFactor;
				ret.ScaleFactorPercent = (float)numericUpDownScale.Value;
				ret.WatermarkSize = new SizeF((float)numericUpDownWidth.Value, (float)numericUpDownHeight.Value);
				ret.TransparencyPercent = (int)numericUpDownTransp.Value;
				// The combo index is cast straight to Alignment, so the item orders
				// center/left/right and center/top/bottom must match the enum's values.
				ret.HorizontalAlignment = (PbPrint.PbWatermark.Alignment)comboBoxHAlign.SelectedIndex;
				ret.VerticalAlignment = (PbPrint.PbWatermark.Alignment)comboBoxVAlign.SelectedIndex;
				ret.Offset = new PointF((float)numericUpDownHOffset.Value, (float)numericUpDownVOffset.Value);
				return ret;
			}
			set
			{
				// NumericUpDown.Value throws ArgumentOutOfRangeException outside the ranges set in
				// the constructor, for example a scale of 0 or 2000 percent, so the watermark's
				// values must lie within them.
				fireEvents = false;
				textBoxName.Text = value.Name;
				textBoxPath.Text = value.ImagePath;
				image = value.Image;
				radioButtonSize.Checked = value.ScaleMode == PbPrint.PbImageWatermark.ImageScaleMode.useWatermarkSize;
				// Set explicitly as well, because both buttons start unchecked and assigning false
				// to the size button alone would leave neither checked.
				radioButtonScale.Checked = !radioButtonSize.Checked;
				numericUpDownScale.Value = (decimal)value.ScaleFactorPercent;
				numericUpDownWidth.Value = (decimal)value.WatermarkSize.Width;
				numericUpDownHeight.Value = (decimal)value.WatermarkSize.Height;
				numericUpDownTransp.Value = value.TransparencyPercent;
				comboBoxHAlign.SelectedIndex = (int)value.HorizontalAlignment;
				comboBoxVAlign.SelectedIndex = (int)value.VerticalAlignment;
				numericUpDownHOffset.Value = (decimal)value.Offset.X;
				numericUpDownVOffset.Value = (decimal)value.Offset.Y;
				// The setter itself raises no WatermarkChanged.
				fireEvents = true;
			}
		}
	}
}
