namespace PDFmdx
{
	partial class TestForm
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBoxWheel = new System.Windows.Forms.PictureBox();
			this.panelSplit = new PDFmdx.ResultPanel();
			this.panelTexts = new PDFmdx.ResultPanel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonTest = new System.Windows.Forms.Button();
			this.buttonPdf = new System.Windows.Forms.Button();
			this.textBoxPdf = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButtonExtraction = new System.Windows.Forms.RadioButton();
			this.radioButtonSplit = new System.Windows.Forms.RadioButton();
			this.labelMatch = new System.Windows.Forms.Label();
			this.labelNoMatch = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWheel)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.pictureBoxWheel);
			this.panel1.Controls.Add(this.panelSplit);
			this.panel1.Controls.Add(this.panelTexts);
			this.panel1.Name = "panel1";
			// 
			// pictureBoxWheel
			// 
			resources.ApplyResources(this.pictureBoxWheel, "pictureBoxWheel");
			this.pictureBoxWheel.Name = "pictureBoxWheel";
			this.pictureBoxWheel.TabStop = false;
			// 
			// panelSplit
			// 
			resources.ApplyResources(this.panelSplit, "panelSplit");
			this.panelSplit.Name = "panelSplit";
			this.panelSplit.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSplit_Paint);
			// 
			// panelTexts
			// 
			resources.ApplyResources(this.panelTexts, "panelTexts");
			this.panelTexts.Name = "panelTexts";
			this.panelTexts.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTexts_Paint);
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonTest
			// 
			resources.ApplyResources(this.buttonTest, "buttonTest");
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.UseVisualStyleBackColor = true;
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// buttonPdf
			// 
			resources.ApplyResources(this.buttonPdf, "buttonPdf");
			this.buttonPdf.Name = "buttonPdf";
			this.buttonPdf.UseVisualStyleBackColor = true;
			this.buttonPdf.Click += new System.EventHandler(this.buttonPdf_Click);
			// 
			// textBoxPdf
			// 
			resources.ApplyResources(this.textBoxPdf, "textBoxPdf");
			this.textBoxPdf.Name = "textBoxPdf";
			this.textBoxPdf.TextChanged += new System.EventHandler(this.textBoxPdf_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// radioButtonExtraction
			// 
			resources.ApplyResources(this.radioButtonExtraction, "radioButtonExtraction");
			this.radioButtonExtraction.Checked = true;
			this.radioButtonExtraction.Name = "radioButtonExtraction";
			this.radioButtonExtraction.TabStop = true;
			this.radioButtonExtraction.UseVisualStyleBackColor = true;
			this.radioButtonExtraction.CheckedChanged += new System.EventHandler(this.radioButtonExtraction_CheckedChanged);
			// 
			// radioButtonSplit
			// 
			resources.ApplyResources(this.radioButtonSplit, "radioButtonSplit");
			this.radioButtonSplit.Name = "radioButtonSplit";
			this.radioButtonSplit.UseVisualStyleBackColor = true;
			this.radioButtonSplit.CheckedChanged += new System.EventHandler(this.radioButtonSplit_CheckedChanged);
			// 
			// labelMatch
			// 
			resources.ApplyResources(this.labelMatch, "labelMatch");
			this.labelMatch.BackColor = System.Drawing.SystemColors.Window;
			this.labelMatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelMatch.Name = "labelMatch";
			// 
			// labelNoMatch
			// 
			resources.ApplyResources(this.labelNoMatch, "labelNoMatch");
			this.labelNoMatch.BackColor = System.Drawing.SystemColors.Window;
			this.labelNoMatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelNoMatch.Name = "labelNoMatch";
			// 
			// TestForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelNoMatch);
			this.Controls.Add(this.labelMatch);
			this.Controls.Add(this.radioButtonSplit);
			this.Controls.Add(this.radioButtonExtraction);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textBoxPdf);
			this.Controls.Add(this.buttonTest);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonPdf);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TestForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWheel)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonTest;
		private System.Windows.Forms.Button buttonPdf;
		private System.Windows.Forms.TextBox textBoxPdf;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButtonExtraction;
		private System.Windows.Forms.RadioButton radioButtonSplit;
		private ResultPanel panelSplit;
		private ResultPanel panelTexts;
		private System.Windows.Forms.PictureBox pictureBoxWheel;
		private System.Windows.Forms.Label labelMatch;
		private System.Windows.Forms.Label labelNoMatch;
	}
}
