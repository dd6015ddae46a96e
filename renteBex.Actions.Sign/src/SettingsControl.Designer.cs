namespace renteBex.Actions.Sign
{
	partial class SettingsControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.labelCertificate = new System.Windows.Forms.Label();
			this.comboBoxCertificates = new System.Windows.Forms.ComboBox();
			this.checkBoxHidden = new System.Windows.Forms.CheckBox();
			this.groupBoxPage = new System.Windows.Forms.GroupBox();
			this.radioButtonFirstPage = new System.Windows.Forms.RadioButton();
			this.radioButtonLastPage = new System.Windows.Forms.RadioButton();
			this.radioButtonSpecificPage = new System.Windows.Forms.RadioButton();
			this.textBoxPageNumber = new System.Windows.Forms.TextBox();
			this.groupBoxPosition = new System.Windows.Forms.GroupBox();
			this.labelPosX = new System.Windows.Forms.Label();
			this.textBoxPosX = new System.Windows.Forms.TextBox();
			this.labelPosY = new System.Windows.Forms.Label();
			this.textBoxPosY = new System.Windows.Forms.TextBox();
			this.labelWidth = new System.Windows.Forms.Label();
			this.textBoxWidth = new System.Windows.Forms.TextBox();
			this.labelHeight = new System.Windows.Forms.Label();
			this.textBoxHeight = new System.Windows.Forms.TextBox();
			this.groupBoxImage = new System.Windows.Forms.GroupBox();
			this.textBoxBrowseImage = new System.Windows.Forms.TextBox();
			this.buttonBrowseImage = new System.Windows.Forms.Button();
			this.panelMode = new System.Windows.Forms.Panel();
			this.radioButtonBestFit = new System.Windows.Forms.RadioButton();
			this.radioButtonFitWidth = new System.Windows.Forms.RadioButton();
			this.radioButtonFitHeight = new System.Windows.Forms.RadioButton();
			this.radioButtonStretch = new System.Windows.Forms.RadioButton();
			this.radioButtonPercent = new System.Windows.Forms.RadioButton();
			this.numericUpDownPercent = new System.Windows.Forms.NumericUpDown();
			this.panelAlign = new System.Windows.Forms.Panel();
			this.radioButtonTopLeft = new System.Windows.Forms.RadioButton();
			this.radioButtonTopRight = new System.Windows.Forms.RadioButton();
			this.radioButtonBottomLeft = new System.Windows.Forms.RadioButton();
			this.radioButtonBottomRight = new System.Windows.Forms.RadioButton();
			this.labelInfo = new System.Windows.Forms.Label();
			this.textBoxInfo = new System.Windows.Forms.TextBox();
			this.labelLocation = new System.Windows.Forms.Label();
			this.textBoxLocation = new System.Windows.Forms.TextBox();
			this.labelReason = new System.Windows.Forms.Label();
			this.textBoxReason = new System.Windows.Forms.TextBox();
			this.groupBoxPage.SuspendLayout();
			this.groupBoxPosition.SuspendLayout();
			this.groupBoxImage.SuspendLayout();
			this.panelMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercent)).BeginInit();
			this.panelAlign.SuspendLayout();
			this.SuspendLayout();
			//
			// labelCertificate
			//
			this.labelCertificate.AutoSize = true;
			this.labelCertificate.Location = new System.Drawing.Point(8, 11);
			this.labelCertificate.Name = "labelCertificate";
			this.labelCertificate.Text = "Certificate:";
			//
			// comboBoxCertificates
			//
			this.comboBoxCertificates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCertificates.Location = new System.Drawing.Point(90, 8);
			this.comboBoxCertificates.Name = "comboBoxCertificates";
			this.comboBoxCertificates.Size = new System.Drawing.Size(330, 21);
			this.comboBoxCertificates.TabIndex = 0;
			//
			// checkBoxHidden
			//
			this.checkBoxHidden.AutoSize = true;
			this.checkBoxHidden.Location = new System.Drawing.Point(90, 36);
			this.checkBoxHidden.Name = "checkBoxHidden";
			this.checkBoxHidden.TabIndex = 1;
			this.checkBoxHidden.Text = "Visible signature";
			this.checkBoxHidden.CheckedChanged += new System.EventHandler(this.checkBoxHidden_CheckedChanged);
			//
			// groupBoxPage
			//
			this.groupBoxPage.Controls.Add(this.radioButtonFirstPage);
			this.groupBoxPage.Controls.Add(this.radioButtonLastPage);
			this.groupBoxPage.Controls.Add(this.radioButtonSpecificPage);
			this.groupBoxPage.Controls.Add(this.textBoxPageNumber);
			this.groupBoxPage.Enabled = false;
			this.groupBoxPage.Location = new System.Drawing.Point(8, 62);
			this.groupBoxPage.Name = "groupBoxPage";
			this.groupBoxPage.Size = new System.Drawing.Size(412, 48);
			this.groupBoxPage.TabIndex = 2;
			this.groupBoxPage.TabStop = false;
			this.groupBoxPage.Text = "Page";
			//
			// radioButtonFirstPage
			//
			this.radioButtonFirstPage.AutoSize = true;
			this.radioButtonFirstPage.Location = new System.Drawing.Point(10, 20);
			this.radioButtonFirstPage.Name = "radioButtonFirstPage";
			this.radioButtonFirstPage.Text = "First";
			this.radioButtonFirstPage.CheckedChanged += new System.EventHandler(this.radioButtonPage_CheckedChanged);
			//
			// radioButtonLastPage
			//
			this.radioButtonLastPage.AutoSize = true;
			this.radioButtonLastPage.Checked = true;
			this.radioButtonLastPage.Location = new System.Drawing.Point(80, 20);
			this.radioButtonLastPage.Name = "radioButtonLastPage";
			this.radioButtonLastPage.Text = "Last";
			this.radioButtonLastPage.CheckedChanged += new System.EventHandler(this.radioButtonPage_CheckedChanged);
			//
			// radioButtonSpecificPage
			//
			this.radioButtonSpecificPage.AutoSize = true;
			this.radioButtonSpecificPage.Location = new System.Drawing.Point(150, 20);
			this.radioButtonSpecificPage.Name = "radioButtonSpecificPage";
			this.radioButtonSpecificPage.Text = "Page:";
			this.radioButtonSpecificPage.CheckedChanged += new System.EventHandler(this.radioButtonPage_CheckedChanged);
			//
			// textBoxPageNumber
			//
			this.textBoxPageNumber.Enabled = false;
			this.textBoxPageNumber.Location = new System.Drawing.Point(215, 18);
			this.textBoxPageNumber.Name = "textBoxPageNumber";
			this.textBoxPageNumber.Size = new System.Drawing.Size(50, 20);
			//
			// groupBoxPosition
			//
			this.groupBoxPosition.Controls.Add(this.labelPosX);
			this.groupBoxPosition.Controls.Add(this.textBoxPosX);
			this.groupBoxPosition.Controls.Add(this.labelPosY);
			this.groupBoxPosition.Controls.Add(this.textBoxPosY);
			this.groupBoxPosition.Controls.Add(this.labelWidth);
			this.groupBoxPosition.Controls.Add(this.textBoxWidth);
			this.groupBoxPosition.Controls.Add(this.labelHeight);
			this.groupBoxPosition.Controls.Add(this.textBoxHeight);
			this.groupBoxPosition.Enabled = false;
			this.groupBoxPosition.Location = new System.Drawing.Point(8, 114);
			this.groupBoxPosition.Name = "groupBoxPosition";
			this.groupBoxPosition.Size = new System.Drawing.Size(412, 48);
			this.groupBoxPosition.TabIndex = 3;
			this.groupBoxPosition.TabStop = false;
			this.groupBoxPosition.Text = "Position and size (mm, from the top left corner)";
			//
			// labelPosX
			//
			this.labelPosX.AutoSize = true;
			this.labelPosX.Location = new System.Drawing.Point(10, 21);
			this.labelPosX.Name = "labelPosX";
			this.labelPosX.Text = "X:";
			//
			// textBoxPosX
			//
			this.textBoxPosX.Location = new System.Drawing.Point(30, 18);
			this.textBoxPosX.Name = "textBoxPosX";
			this.textBoxPosX.Size = new System.Drawing.Size(50, 20);
			//
			// labelPosY
			//
			this.labelPosY.AutoSize = true;
			this.labelPosY.Location = new System.Drawing.Point(90, 21);
			this.labelPosY.Name = "labelPosY";
			this.labelPosY.Text = "Y:";
			//
			// textBoxPosY
			//
			this.textBoxPosY.Location = new System.Drawing.Point(110, 18);
			this.textBoxPosY.Name = "textBoxPosY";
			this.textBoxPosY.Size = new System.Drawing.Size(50, 20);
			//
			// labelWidth
			//
			this.labelWidth.AutoSize = true;
			this.labelWidth.Location = new System.Drawing.Point(170, 21);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Text = "Width:";
			//
			// textBoxWidth
			//
			this.textBoxWidth.Location = new System.Drawing.Point(215, 18);
			this.textBoxWidth.Name = "textBoxWidth";
			this.textBoxWidth.Size = new System.Drawing.Size(50, 20);
			//
			// labelHeight
			//
			this.labelHeight.AutoSize = true;
			this.labelHeight.Location = new System.Drawing.Point(275, 21);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Text = "Height:";
			//
			// textBoxHeight
			//
			this.textBoxHeight.Location = new System.Drawing.Point(325, 18);
			this.textBoxHeight.Name = "textBoxHeight";
			this.textBoxHeight.Size = new System.Drawing.Size(50, 20);
			//
			// groupBoxImage
			//
			this.groupBoxImage.Controls.Add(this.textBoxBrowseImage);
			this.groupBoxImage.Controls.Add(this.buttonBrowseImage);
			this.groupBoxImage.Controls.Add(this.panelMode);
			this.groupBoxImage.Controls.Add(this.panelAlign);
			this.groupBoxImage.Enabled = false;
			this.groupBoxImage.Location = new System.Drawing.Point(8, 166);
			this.groupBoxImage.Name = "groupBoxImage";
			this.groupBoxImage.Size = new System.Drawing.Size(412, 110);
			this.groupBoxImage.TabIndex = 4;
			this.groupBoxImage.TabStop = false;
			this.groupBoxImage.Text = "Image";
			//
			// textBoxBrowseImage
			//
			this.textBoxBrowseImage.Location = new System.Drawing.Point(10, 18);
			this.textBoxBrowseImage.Name = "textBoxBrowseImage";
			this.textBoxBrowseImage.Size = new System.Drawing.Size(355, 20);
			//
			// buttonBrowseImage
			//
			this.buttonBrowseImage.Location = new System.Drawing.Point(370, 16);
			this.buttonBrowseImage.Name = "buttonBrowseImage";
			this.buttonBrowseImage.Size = new System.Drawing.Size(32, 23);
			this.buttonBrowseImage.Text = "...";
			this.buttonBrowseImage.Click += new System.EventHandler(this.buttonBrowseImage_Click);
			//
			// panelMode
			//
			this.panelMode.Controls.Add(this.radioButtonBestFit);
			this.panelMode.Controls.Add(this.radioButtonFitWidth);
			this.panelMode.Controls.Add(this.radioButtonFitHeight);
			this.panelMode.Controls.Add(this.radioButtonStretch);
			this.panelMode.Controls.Add(this.radioButtonPercent);
			this.panelMode.Controls.Add(this.numericUpDownPercent);
			this.panelMode.Location = new System.Drawing.Point(10, 44);
			this.panelMode.Name = "panelMode";
			this.panelMode.Size = new System.Drawing.Size(392, 26);
			//
			// radioButtonBestFit
			//
			this.radioButtonBestFit.AutoSize = true;
			this.radioButtonBestFit.Checked = true;
			this.radioButtonBestFit.Location = new System.Drawing.Point(0, 3);
			this.radioButtonBestFit.Name = "radioButtonBestFit";
			this.radioButtonBestFit.Text = "Best fit";
			//
			// radioButtonFitWidth
			//
			this.radioButtonFitWidth.AutoSize = true;
			this.radioButtonFitWidth.Location = new System.Drawing.Point(70, 3);
			this.radioButtonFitWidth.Name = "radioButtonFitWidth";
			this.radioButtonFitWidth.Text = "Width";
			//
			// radioButtonFitHeight
			//
			this.radioButtonFitHeight.AutoSize = true;
			this.radioButtonFitHeight.Location = new System.Drawing.Point(135, 3);
			this.radioButtonFitHeight.Name = "radioButtonFitHeight";
			this.radioButtonFitHeight.Text = "Height";
			//
			// radioButtonStretch
			//
			this.radioButtonStretch.AutoSize = true;
			this.radioButtonStretch.Location = new System.Drawing.Point(200, 3);
			this.radioButtonStretch.Name = "radioButtonStretch";
			this.radioButtonStretch.Text = "Stretch";
			//
			// radioButtonPercent
			//
			this.radioButtonPercent.AutoSize = true;
			this.radioButtonPercent.Location = new System.Drawing.Point(270, 3);
			this.radioButtonPercent.Name = "radioButtonPercent";
			this.radioButtonPercent.Text = "%";
			//
			// numericUpDownPercent
			//
			this.numericUpDownPercent.Location = new System.Drawing.Point(315, 2);
			this.numericUpDownPercent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownPercent.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericUpDownPercent.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericUpDownPercent.Name = "numericUpDownPercent";
			this.numericUpDownPercent.Size = new System.Drawing.Size(55, 20);
			//
			// panelAlign
			//
			this.panelAlign.Controls.Add(this.radioButtonTopLeft);
			this.panelAlign.Controls.Add(this.radioButtonTopRight);
			this.panelAlign.Controls.Add(this.radioButtonBottomLeft);
			this.panelAlign.Controls.Add(this.radioButtonBottomRight);
			this.panelAlign.Location = new System.Drawing.Point(10, 76);
			this.panelAlign.Name = "panelAlign";
			this.panelAlign.Size = new System.Drawing.Size(392, 26);
			//
			// radioButtonTopLeft
			//
			this.radioButtonTopLeft.AutoSize = true;
			this.radioButtonTopLeft.Checked = true;
			this.radioButtonTopLeft.Location = new System.Drawing.Point(0, 3);
			this.radioButtonTopLeft.Name = "radioButtonTopLeft";
			this.radioButtonTopLeft.Text = "Top left";
			//
			// radioButtonTopRight
			//
			this.radioButtonTopRight.AutoSize = true;
			this.radioButtonTopRight.Location = new System.Drawing.Point(90, 3);
			this.radioButtonTopRight.Name = "radioButtonTopRight";
			this.radioButtonTopRight.Text = "Top right";
			//
			// radioButtonBottomLeft
			//
			this.radioButtonBottomLeft.AutoSize = true;
			this.radioButtonBottomLeft.Location = new System.Drawing.Point(180, 3);
			this.radioButtonBottomLeft.Name = "radioButtonBottomLeft";
			this.radioButtonBottomLeft.Text = "Bottom left";
			//
			// radioButtonBottomRight
			//
			this.radioButtonBottomRight.AutoSize = true;
			this.radioButtonBottomRight.Location = new System.Drawing.Point(280, 3);
			this.radioButtonBottomRight.Name = "radioButtonBottomRight";
			this.radioButtonBottomRight.Text = "Bottom right";
			//
			// labelInfo
			//
			this.labelInfo.AutoSize = true;
			this.labelInfo.Location = new System.Drawing.Point(8, 287);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Text = "Contact info:";
			//
			// textBoxInfo
			//
			this.textBoxInfo.Location = new System.Drawing.Point(90, 284);
			this.textBoxInfo.Name = "textBoxInfo";
			this.textBoxInfo.Size = new System.Drawing.Size(330, 20);
			this.textBoxInfo.TabIndex = 5;
			//
			// labelLocation
			//
			this.labelLocation.AutoSize = true;
			this.labelLocation.Location = new System.Drawing.Point(8, 313);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Text = "Location:";
			//
			// textBoxLocation
			//
			this.textBoxLocation.Location = new System.Drawing.Point(90, 310);
			this.textBoxLocation.Name = "textBoxLocation";
			this.textBoxLocation.Size = new System.Drawing.Size(330, 20);
			this.textBoxLocation.TabIndex = 6;
			//
			// labelReason
			//
			this.labelReason.AutoSize = true;
			this.labelReason.Location = new System.Drawing.Point(8, 339);
			this.labelReason.Name = "labelReason";
			this.labelReason.Text = "Reason:";
			//
			// textBoxReason
			//
			this.textBoxReason.Location = new System.Drawing.Point(90, 336);
			this.textBoxReason.Name = "textBoxReason";
			this.textBoxReason.Size = new System.Drawing.Size(330, 20);
			this.textBoxReason.TabIndex = 7;
			//
			// SettingsControl
			//
			this.Controls.Add(this.labelCertificate);
			this.Controls.Add(this.comboBoxCertificates);
			this.Controls.Add(this.checkBoxHidden);
			this.Controls.Add(this.groupBoxPage);
			this.Controls.Add(this.groupBoxPosition);
			this.Controls.Add(this.groupBoxImage);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.textBoxInfo);
			this.Controls.Add(this.labelLocation);
			this.Controls.Add(this.textBoxLocation);
			this.Controls.Add(this.labelReason);
			this.Controls.Add(this.textBoxReason);
			this.Name = "SettingsControl";
			this.Size = new System.Drawing.Size(430, 366);
			this.groupBoxPage.ResumeLayout(false);
			this.groupBoxPage.PerformLayout();
			this.groupBoxPosition.ResumeLayout(false);
			this.groupBoxPosition.PerformLayout();
			this.groupBoxImage.ResumeLayout(false);
			this.groupBoxImage.PerformLayout();
			this.panelMode.ResumeLayout(false);
			this.panelMode.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercent)).EndInit();
			this.panelAlign.ResumeLayout(false);
			this.panelAlign.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelCertificate;
		internal System.Windows.Forms.ComboBox comboBoxCertificates;
		internal System.Windows.Forms.CheckBox checkBoxHidden;
		private System.Windows.Forms.GroupBox groupBoxPage;
		internal System.Windows.Forms.RadioButton radioButtonFirstPage;
		internal System.Windows.Forms.RadioButton radioButtonLastPage;
		internal System.Windows.Forms.RadioButton radioButtonSpecificPage;
		internal System.Windows.Forms.TextBox textBoxPageNumber;
		private System.Windows.Forms.GroupBox groupBoxPosition;
		private System.Windows.Forms.Label labelPosX;
		internal System.Windows.Forms.TextBox textBoxPosX;
		private System.Windows.Forms.Label labelPosY;
		internal System.Windows.Forms.TextBox textBoxPosY;
		private System.Windows.Forms.Label labelWidth;
		internal System.Windows.Forms.TextBox textBoxWidth;
		private System.Windows.Forms.Label labelHeight;
		internal System.Windows.Forms.TextBox textBoxHeight;
		private System.Windows.Forms.GroupBox groupBoxImage;
		internal System.Windows.Forms.TextBox textBoxBrowseImage;
		internal System.Windows.Forms.Button buttonBrowseImage;
		private System.Windows.Forms.Panel panelMode;
		internal System.Windows.Forms.RadioButton radioButtonBestFit;
		internal System.Windows.Forms.RadioButton radioButtonFitWidth;
		internal System.Windows.Forms.RadioButton radioButtonFitHeight;
		internal System.Windows.Forms.RadioButton radioButtonStretch;
		internal System.Windows.Forms.RadioButton radioButtonPercent;
		internal System.Windows.Forms.NumericUpDown numericUpDownPercent;
		private System.Windows.Forms.Panel panelAlign;
		internal System.Windows.Forms.RadioButton radioButtonTopLeft;
		internal System.Windows.Forms.RadioButton radioButtonTopRight;
		internal System.Windows.Forms.RadioButton radioButtonBottomLeft;
		internal System.Windows.Forms.RadioButton radioButtonBottomRight;
		private System.Windows.Forms.Label labelInfo;
		internal System.Windows.Forms.TextBox textBoxInfo;
		private System.Windows.Forms.Label labelLocation;
		internal System.Windows.Forms.TextBox textBoxLocation;
		private System.Windows.Forms.Label labelReason;
		internal System.Windows.Forms.TextBox textBoxReason;
	}
}
