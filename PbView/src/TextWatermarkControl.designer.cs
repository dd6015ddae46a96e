namespace PbView
{
	partial class TextWatermarkControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextWatermarkControl));
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownAngle = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxHAlign = new System.Windows.Forms.ComboBox();
			this.comboBoxVAlign = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.numericUpDownHOffset = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownVOffset = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxFont = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.numericUpDownThick = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.buttonFont = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.numericUpDownTextTransp = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownFillTransp = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.checkBoxPattern = new System.Windows.Forms.CheckBox();
			this.colorButtonFill = new PbView.ColorButton();
			this.colorButtonText = new PbView.ColorButton();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThick)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTextTransp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFillTransp)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// textBoxName
			// 
			resources.ApplyResources(this.textBoxName, "textBoxName");
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// numericUpDownAngle
			// 
			resources.ApplyResources(this.numericUpDownAngle, "numericUpDownAngle");
			this.numericUpDownAngle.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
			this.numericUpDownAngle.Minimum = new decimal(new int[] {
            359,
            0,
            0,
            -2147483648});
			this.numericUpDownAngle.Name = "numericUpDownAngle";
			this.numericUpDownAngle.Leave += new System.EventHandler(this.numericUpDownAngle_Leave);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// textBoxText
			// 
			resources.ApplyResources(this.textBoxText, "textBoxText");
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.Leave += new System.EventHandler(this.textBoxText_Leave);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// comboBoxHAlign
			// 
			resources.ApplyResources(this.comboBoxHAlign, "comboBoxHAlign");
			this.comboBoxHAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxHAlign.FormattingEnabled = true;
			this.comboBoxHAlign.Items.AddRange(new object[] {
            resources.GetString("comboBoxHAlign.Items"),
            resources.GetString("comboBoxHAlign.Items1"),
            resources.GetString("comboBoxHAlign.Items2")});
			this.comboBoxHAlign.Name = "comboBoxHAlign";
			this.comboBoxHAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxHAlign_SelectedIndexChanged);
			// 
			// comboBoxVAlign
			// 
			resources.ApplyResources(this.comboBoxVAlign, "comboBoxVAlign");
			this.comboBoxVAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVAlign.FormattingEnabled = true;
			this.comboBoxVAlign.Items.AddRange(new object[] {
            resources.GetString("comboBoxVAlign.Items"),
            resources.GetString("comboBoxVAlign.Items1"),
            resources.GetString("comboBoxVAlign.Items2")});
			this.comboBoxVAlign.Name = "comboBoxVAlign";
			this.comboBoxVAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxVAlign_SelectedIndexChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// numericUpDownHOffset
			// 
			resources.ApplyResources(this.numericUpDownHOffset, "numericUpDownHOffset");
			this.numericUpDownHOffset.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.numericUpDownHOffset.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
			this.numericUpDownHOffset.Name = "numericUpDownHOffset";
			this.numericUpDownHOffset.Leave += new System.EventHandler(this.numericUpDownHOffset_Leave);
			// 
			// numericUpDownVOffset
			// 
			resources.ApplyResources(this.numericUpDownVOffset, "numericUpDownVOffset");
			this.numericUpDownVOffset.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.numericUpDownVOffset.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
			this.numericUpDownVOffset.Name = "numericUpDownVOffset";
			this.numericUpDownVOffset.Leave += new System.EventHandler(this.numericUpDownVOffset_Leave);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// textBoxFont
			// 
			resources.ApplyResources(this.textBoxFont, "textBoxFont");
			this.textBoxFont.Name = "textBoxFont";
			this.textBoxFont.ReadOnly = true;
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// numericUpDownThick
			// 
			resources.ApplyResources(this.numericUpDownThick, "numericUpDownThick");
			this.numericUpDownThick.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDownThick.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDownThick.Name = "numericUpDownThick";
			this.numericUpDownThick.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
			this.numericUpDownThick.Leave += new System.EventHandler(this.numericUpDownThick_Leave);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// buttonFont
			// 
			resources.ApplyResources(this.buttonFont, "buttonFont");
			this.buttonFont.Name = "buttonFont";
			this.buttonFont.UseVisualStyleBackColor = true;
			this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// numericUpDownTextTransp
			// 
			resources.ApplyResources(this.numericUpDownTextTransp, "numericUpDownTextTransp");
			this.numericUpDownTextTransp.Name = "numericUpDownTextTransp";
			this.numericUpDownTextTransp.Leave += new System.EventHandler(this.numericUpDownTextTransp_Leave);
			// 
			// numericUpDownFillTransp
			// 
			resources.ApplyResources(this.numericUpDownFillTransp, "numericUpDownFillTransp");
			this.numericUpDownFillTransp.Name = "numericUpDownFillTransp";
			this.numericUpDownFillTransp.Leave += new System.EventHandler(this.numericUpDownFillTransp_Leave);
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// checkBoxPattern
			// 
			resources.ApplyResources(this.checkBoxPattern, "checkBoxPattern");
			this.checkBoxPattern.Name = "checkBoxPattern";
			this.checkBoxPattern.UseVisualStyleBackColor = true;
			this.checkBoxPattern.CheckedChanged += new System.EventHandler(this.checkBoxPattern_CheckedChanged);
			// 
			// colorButtonFill
			// 
			resources.ApplyResources(this.colorButtonFill, "colorButtonFill");
			this.colorButtonFill.Name = "colorButtonFill";
			this.colorButtonFill.SelectedColor = System.Drawing.Color.White;
			this.colorButtonFill.UseVisualStyleBackColor = true;
			this.colorButtonFill.Click += new System.EventHandler(this.colorButtonFill_Click);
			// 
			// colorButtonText
			// 
			resources.ApplyResources(this.colorButtonText, "colorButtonText");
			this.colorButtonText.Name = "colorButtonText";
			this.colorButtonText.SelectedColor = System.Drawing.Color.Black;
			this.colorButtonText.UseVisualStyleBackColor = true;
			this.colorButtonText.Click += new System.EventHandler(this.colorButtonText_Click);
			// 
			// TextWatermarkControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxPattern);
			this.Controls.Add(this.numericUpDownFillTransp);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.colorButtonFill);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.numericUpDownTextTransp);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.buttonFont);
			this.Controls.Add(this.numericUpDownThick);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.colorButtonText);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.textBoxFont);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.numericUpDownVOffset);
			this.Controls.Add(this.numericUpDownHOffset);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.comboBoxVAlign);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.comboBoxHAlign);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.numericUpDownAngle);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label1);
			this.Name = "TextWatermarkControl";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThick)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTextTransp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFillTransp)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDownAngle;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxHAlign;
		private System.Windows.Forms.ComboBox comboBoxVAlign;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown numericUpDownHOffset;
		private System.Windows.Forms.NumericUpDown numericUpDownVOffset;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxFont;
		private System.Windows.Forms.Label label11;
		private ColorButton colorButtonText;
		private System.Windows.Forms.NumericUpDown numericUpDownThick;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button buttonFont;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown numericUpDownTextTransp;
		private System.Windows.Forms.NumericUpDown numericUpDownFillTransp;
		private System.Windows.Forms.Label label14;
		private ColorButton colorButtonFill;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.CheckBox checkBoxPattern;
	}
}
