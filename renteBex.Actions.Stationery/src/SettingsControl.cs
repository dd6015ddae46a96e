/*
 * Builds its own layout in code: a position group with alignment combos and offsets, and a margins
 * group, all in mm. The properties read the controls directly, and the numeric setters clamp to
 * each box's range. Any edit after the handlers are attached sets the modified flag, including
 * changes made through the setters. DisableControls maps the option keys to whole groups.
 */
using System;
using System.Windows.Forms;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// Placement of the stationery: alignment and offsets (mm), and the printer margins (mm).
	/// </summary>
	public class SettingsControl : UserControl
	{
		/// <summary>
		/// Callers can clear this through IsModified, for example after loading saved values.
		/// </summary>
		bool isModified = false;
		DisabledOptions disabledOptions;

		private GroupBox grpPosition;
		private Label labelHorzAlign;
		private ComboBox cmbHorzAlign;
		private Label labelVertAlign;
		private ComboBox cmbVertAlign;
		private Label labelHorzOffset;
		private NumericUpDown numHorzOffset;
		private Label labelVertOffset;
		private NumericUpDown numVertOffset;
		private GroupBox grpMargins;
		private Label labelLeft;
		private NumericUpDown numLeft;
		private Label labelTop;
		private NumericUpDown numTop;
		private Label labelRight;
		private NumericUpDown numRight;
		private Label labelBottom;
		private NumericUpDown numBottom;

		public SettingsControl()
		{
			InitializeComponent();

			// The items are boxed enum values, so the setters select an item by enum equality.
			cmbHorzAlign.Items.AddRange(new object[] { HAlign.Left, HAlign.Center, HAlign.Right });
			cmbVertAlign.Items.AddRange(new object[] { VAlign.Top, VAlign.Center, VAlign.Bottom });
			cmbHorzAlign.SelectedItem = HAlign.Left;
			cmbVertAlign.SelectedItem = VAlign.Top;

			// Attached only after the defaults are selected, so choosing the defaults does not
			// count as an edit.
			EventHandler changed = new EventHandler(OnSomethingChanged);
			cmbHorzAlign.SelectedIndexChanged += changed;
			cmbVertAlign.SelectedIndexChanged += changed;
			foreach (NumericUpDown n in new NumericUpDown[] { numHorzOffset, numVertOffset, numLeft, numTop, numRight, numBottom })
				n.ValueChanged += changed;

			isModified = false;
		}

		void OnSomethingChanged(object sender, EventArgs e)
		{
			isModified = true;
		}

		public bool IsModified
		{
			get { return isModified; }
			set { isModified = value; }
		}

		public HAlign HorzAlign
		{
			// Returns Left whenever the selected item is not an HAlign, for example when nothing
			// is selected.
			get { return cmbHorzAlign.SelectedItem is HAlign ? (HAlign)cmbHorzAlign.SelectedItem : HAlign.Left; }
			set { cmbHorzAlign.SelectedItem = value; }
		}

		public VAlign VertAlign
		{
			get { return cmbVertAlign.SelectedItem is VAlign ? (VAlign)cmbVertAlign.SelectedItem : VAlign.Top; }
			set { cmbVertAlign.SelectedItem = value; }
		}

		public float HorzOffset
		{
			get { return (float)numHorzOffset.Value; }
			set { SetValue(numHorzOffset, value); }
		}

		public float VertOffset
		{
			get { return (float)numVertOffset.Value; }
			set { SetValue(numVertOffset, value); }
		}

		public float LeftMargin
		{
			get { return (float)numLeft.Value; }
			set { SetValue(numLeft, value); }
		}

		public float TopMargin
		{
			get { return (float)numTop.Value; }
			set { SetValue(numTop, value); }
		}

		public float RightMargin
		{
			get { return (float)numRight.Value; }
			set { SetValue(numRight, value); }
		}

		public float BottomMargin
		{
			get { return (float)numBottom.Value; }
			set { SetValue(numBottom, value); }
		}

		static void SetValue(NumericUpDown n, float value)
		{
			// Clamping avoids the exception NumericUpDown throws for out-of-range values. For
			// example, 1500 becomes 1000, and -5 in a margin box becomes 0.
			decimal d = (decimal)value;
			if (d < n.Minimum) d = n.Minimum;
			if (d > n.Maximum) d = n.Maximum;
			n.Value = d;
		}

		/// <summary>
		/// "position" disables alignment and offsets, "margins" the printer margins. Controls are
		/// only ever disabled here.
		/// </summary>
		public void DisableControls(DisabledOptions disabled)
		{
			this.disabledOptions = disabled;
			if (disabled == null)
				return;

			// A key that is absent leaves its group as it is, so an earlier disable stays in
			// effect.
			DisableControls(disabled.Options.Contains("position"), disabled.Options.Contains("margins"));
		}

		public void DisableControls(bool disablePosition, bool disableMargins)
		{
			if (disablePosition)
				grpPosition.Enabled = false;
			if (disableMargins)
				grpMargins.Enabled = false;
		}

		/// <summary>
		/// Reapplies the options last passed to DisableControls.
		/// </summary>
		public void DisableClientFeatures()
		{
			DisableControls(disabledOptions);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			grpPosition = new GroupBox();
			grpPosition.Text = "Position";
			grpPosition.Location = new System.Drawing.Point(0, 0);
			grpPosition.Size = new System.Drawing.Size(225, 130);
			labelHorzAlign = NewLabel(grpPosition, "Horizontal:", 20);
			cmbHorzAlign = new ComboBox();
			cmbHorzAlign.DropDownStyle = ComboBoxStyle.DropDownList;
			Place(grpPosition, cmbHorzAlign, 20);
			labelVertAlign = NewLabel(grpPosition, "Vertical:", 47);
			cmbVertAlign = new ComboBox();
			cmbVertAlign.DropDownStyle = ComboBoxStyle.DropDownList;
			Place(grpPosition, cmbVertAlign, 47);
			labelHorzOffset = NewLabel(grpPosition, "Offset X (mm):", 74);
			numHorzOffset = NewNumber(grpPosition, 74, -1000);
			labelVertOffset = NewLabel(grpPosition, "Offset Y (mm):", 101);
			numVertOffset = NewNumber(grpPosition, 101, -1000);

			grpMargins = new GroupBox();
			grpMargins.Text = "Printer margins (mm)";
			grpMargins.Location = new System.Drawing.Point(232, 0);
			grpMargins.Size = new System.Drawing.Size(215, 130);
			labelLeft = NewLabel(grpMargins, "Left:", 20);
			numLeft = NewNumber(grpMargins, 20, 0);
			labelTop = NewLabel(grpMargins, "Top:", 47);
			numTop = NewNumber(grpMargins, 47, 0);
			labelRight = NewLabel(grpMargins, "Right:", 74);
			numRight = NewNumber(grpMargins, 74, 0);
			labelBottom = NewLabel(grpMargins, "Bottom:", 101);
			numBottom = NewNumber(grpMargins, 101, 0);

			this.Controls.Add(grpPosition);
			this.Controls.Add(grpMargins);
			this.Name = "SettingsControl";
			this.Size = new System.Drawing.Size(450, 132);
			this.ResumeLayout(false);
		}

		static Label NewLabel(GroupBox box, string text, int y)
		{
			Label l = new Label();
			l.Text = text;
			// Placed 3 px below the control's y so the label text lines up with the 21 px high
			// input at x 105.
			l.Location = new System.Drawing.Point(8, y + 3);
			l.Size = new System.Drawing.Size(95, 15);
			box.Controls.Add(l);
			return l;
		}

		static void Place(GroupBox box, Control c, int y)
		{
			c.Location = new System.Drawing.Point(105, y);
			c.Size = new System.Drawing.Size(100, 21);
			box.Controls.Add(c);
		}

		/// <summary>
		/// Offset boxes get a minimum of -1000 and margin boxes 0; all share a maximum of 1000 and
		/// show one decimal place.
		/// </summary>
		static NumericUpDown NewNumber(GroupBox box, int y, int minimum)
		{
			NumericUpDown n = new NumericUpDown();
			n.DecimalPlaces = 1;
			n.Minimum = minimum;
			n.Maximum = 1000;
			Place(box, n, y);
			return n;
		}
	}
}
